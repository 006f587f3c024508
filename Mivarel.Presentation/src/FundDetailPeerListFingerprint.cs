/*
 * Reduces a peer list to a short signature so the host rebinds only when shown content changes.
 * The signature is a 64-bit FNV-1a hash over the bound code, company, row count and every
 * displayed field and color of each row, prefixed with the row count.
 * FundDetailPeerListPendingState stores the code and company awaiting a rebind after a refresh,
 * together with the last fingerprint bound.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 详情页「相类似基金」列表签名：代码、管理人及五列绑定值均参与，避免仅绑 RowsSource 而内容未刷新。
/// </summary>
public static class FundDetailPeerListFingerprint
{
    private const ulong FnvOffsetBasis = 14695981039346656037UL;
    private const ulong FnvPrime = 1099511628211UL;

    public static string Build(
        string? bindCode,
        string? company,
        IReadOnlyList<FundDetailPeerFundItem>? items)
    {
        var hash = FnvOffsetBasis;
        // Each string is prefixed with its length, so ("ab","c") and ("a","bc") hash differently.
        // A null string is written as -1, which keeps it apart from an empty string.
        AppendText(ref hash, bindCode);
        AppendText(ref hash, company);
        var count = items?.Count ?? 0;
        AppendInt(ref hash, count);
        for (var i = 0; i < count; i++)
        {
            var row = items![i];
            AppendText(ref hash, row.Code);
            AppendText(ref hash, row.Name);
            AppendText(ref hash, row.LatestNavText);
            AppendText(ref hash, row.DayRiseText);
            AppendText(ref hash, row.ExtraText);
            AppendBool(ref hash, row.IsCurrent);
            AppendText(ref hash, row.DayRiseColorHex);
            AppendText(ref hash, row.ExtraColorHex);
        }

        // Example: three rows give "3:" followed by 16 uppercase hex digits.
        return count.ToString(CultureInfo.InvariantCulture) + ":" + hash.ToString("X16", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Ordinal comparison; two nulls count as equal, and null differs from any string.
    /// </summary>
    public static bool ShouldRebind(string? previous, string? current) =>
        !string.Equals(previous, current, StringComparison.Ordinal);

    private static void AppendText(ref ulong hash, string? value)
    {
        if (value == null)
        {
            AppendInt(ref hash, -1);
            return;
        }

        AppendInt(ref hash, value.Length);
        for (var i = 0; i < value.Length; i++)
        {
            var ch = value[i];
            // Each UTF-16 char is mixed as two bytes, low byte first.
            Mix(ref hash, (byte)ch);
            Mix(ref hash, (byte)(ch >> 8));
        }
    }

    private static void AppendInt(ref ulong hash, int value)
    {
        // Bytes are written low first from the two's-complement value, so -1 becomes four 0xFF
        // bytes.
        var unsigned = unchecked((uint)value);
        Mix(ref hash, (byte)unsigned);
        Mix(ref hash, (byte)(unsigned >> 8));
        Mix(ref hash, (byte)(unsigned >> 16));
        Mix(ref hash, (byte)(unsigned >> 24));
    }

    private static void AppendBool(ref ulong hash, bool value) =>
        Mix(ref hash, (byte)(value ? 1 : 0));

    private static void Mix(ref ulong hash, byte value)
    {
        // The multiply relies on ulong wrapping modulo 2^64.
        hash ^= value;
        hash *= FnvPrime;
    }
}

/// <summary>
/// 「刷新完成补绑」哨兵：写入标的签名，仅当当前与待补标的一致时推送。
/// 换标的后清哨兵。
/// </summary>
public sealed class FundDetailPeerListPendingState
{
    public string Code { get; set; } = string.Empty;

    public string Company { get; set; } = string.Empty;

    /// <summary>最近一次向宿主 Bind 的列表签名（未知时为 null）。</summary>
    public string? LastFingerprint { get; set; }

    /// <summary>
    /// The code matches case-insensitively, but the company must match exactly.
    /// </summary>
    public bool Matches(string code, string company) =>
        string.Equals(Code, code, StringComparison.OrdinalIgnoreCase)
        && string.Equals(Company, company, StringComparison.Ordinal);

    /// <summary>
    /// Leaves LastFingerprint unchanged; only Clear resets it.
    /// </summary>
    public void Set(string? code, string? company)
    {
        Code = code ?? string.Empty;
        Company = company ?? string.Empty;
    }

    public void Clear()
    {
        Code = string.Empty;
        Company = string.Empty;
        LastFingerprint = null;
    }
}
