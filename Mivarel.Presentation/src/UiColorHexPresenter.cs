/*
 * Converts color strings to byte components and back. It reads '#RRGGBB' for RGB, '#RRGGBB' or
 * '#AARRGGBB' for ARGB, and a packed form where the leading '#' is optional and six digits get an
 * opaque alpha. Each Try method sets its outputs before any check and reports failure only through
 * its bool. The OrFallback wrappers turn a failure into the built-in or caller-supplied tuple.
 * FormatRgbHex writes the uppercase '#RRGGBB' form that TryParseRgb reads back.
 */
using System;
using System.Globalization;

namespace Mivarel.Presentation;

public static class UiColorHexPresenter
{
    public static readonly (byte R, byte G, byte B) FallbackRgb = (0xF0, 0xF0, 0xF0);

    public static readonly (byte A, byte R, byte G, byte B) FundDetailDarkFallback =
        (0xFF, 0x1E, 0x20, 0x24);

    public static readonly (byte A, byte R, byte G, byte B) ChromeGrayFallback =
        (0xFF, 0xA0, 0xA0, 0xA0);

    public static bool TryParseRgb(string? hex, out byte r, out byte g, out byte b)
    {
        // Outputs are zeroed before the checks, so every early false return leaves r, g and b at
        // 0.
        r = g = b = 0;
        if (string.IsNullOrWhiteSpace(hex) || hex.Length != 7 || hex[0] != '#')
            return false;

        // Parsing is culture-invariant and accepts either letter case; '#1a2B3c' gives r=0x1A,
        // g=0x2B, b=0x3C.
        if (byte.TryParse(hex.AsSpan(1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r)
            && byte.TryParse(hex.AsSpan(3, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g)
            && byte.TryParse(hex.AsSpan(5, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
            return true;

        // A later pair can fail after earlier pairs succeeded, so the components are reset to 0
        // again before returning false.
        r = g = b = 0;
        return false;
    }

    public static (byte R, byte G, byte B) ParseRgbOrFallback(string? hex)
    {
        return TryParseRgb(hex, out var r, out var g, out var b) ? (r, g, b) : FallbackRgb;
    }

    public static bool TryParseArgb(string? hex, out byte a, out byte r, out byte g, out byte b)
    {
        // Alpha starts opaque, so the seven-character branch and the early rejections report 0xFF.
        a = 0xFF;
        r = g = b = 0;
        // IsNullOrWhiteSpace has already ruled out an empty string, so indexing hex[0] is in
        // range.
        if (string.IsNullOrWhiteSpace(hex) || hex[0] != '#')
            return false;

        // Seven characters reuse the RGB parser and always imply full opacity.
        if (hex.Length == 7)
        {
            if (!TryParseRgb(hex, out r, out g, out b))
                return false;
            a = 0xFF;
            return true;
        }

        if (hex.Length != 9)
            return false;

        // Nine characters read alpha first: '#80FF0000' gives a=0x80, r=0xFF, g=0, b=0. On
        // failure, pairs parsed before the bad one keep their values.
        return byte.TryParse(hex.AsSpan(1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out a)
            && byte.TryParse(hex.AsSpan(3, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r)
            && byte.TryParse(hex.AsSpan(5, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g)
            && byte.TryParse(hex.AsSpan(7, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b);
    }

    public static (byte A, byte R, byte G, byte B) ParseArgbOrFallback(
        string? hex,
        (byte A, byte R, byte G, byte B) fallback)
    {
        return TryParseArgb(hex, out var a, out var r, out var g, out var b) ? (a, r, g, b) : fallback;
    }

    /// <summary>行情净值等场景：解析无井号 RRGGBB（6 位）或 AARRGGBB（8 位）ARGB。</summary>
    public static bool TryParsePackedArgb(string? hex, out byte a, out byte r, out byte g, out byte b)
    {
        a = 0xFF;
        r = g = b = 0;
        // Null becomes empty, and surrounding whitespace and any leading '#' characters are
        // removed, so 'FF8800', '#FF8800' and ' ##FF8800 ' are all read the same way.
        var normalized = (hex ?? string.Empty).Trim().TrimStart('#');
        if (normalized.Length == 6)
            normalized = "FF" + normalized;
        // The exact length check keeps shorter hex values from being read as a uint with leading
        // zero bytes.
        if (normalized.Length != 8 || !uint.TryParse(normalized, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var packed))
            return false;
        // Bytes are taken from the packed value high to low: 0x80FF8800 gives a=0x80, r=0xFF,
        // g=0x88, b=0x00.
        a = (byte)((packed >> 24) & 0xFF);
        r = (byte)((packed >> 16) & 0xFF);
        g = (byte)((packed >> 8) & 0xFF);
        b = (byte)(packed & 0xFF);
        return true;
    }

    public static (byte A, byte R, byte G, byte B) ParsePackedArgbOrFallback(
        string? hex,
        (byte A, byte R, byte G, byte B) fallback)
    {
        return TryParsePackedArgb(hex, out var a, out var r, out var g, out var b) ? (a, r, g, b) : fallback;
    }

    /// <summary>
    /// X2 writes each byte as two uppercase digits, so (10, 255, 0) gives '#0AFF00'.
    /// </summary>
    public static string FormatRgbHex(byte r, byte g, byte b)
        => $"#{r:X2}{g:X2}{b:X2}";
}
