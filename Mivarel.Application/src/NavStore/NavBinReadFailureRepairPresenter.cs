/*
 * Works out which file, relative to the nav root, should be repaired after a read failure or a bad
 * availability probe. TryResolveRelativePath tries four sources in order: the missing file's path,
 * the caller's hint path, keywords in the exception message, and finally a board.latest.bin
 * fallback for data-format or not-found errors. ResolveCorruptProbeRelativePath scans an
 * availability message for a core file name. Both path routes use TryRelativeFromAbsolute and the
 * CoreRelativeFiles list.
 */
using System;
using System.IO;

namespace Mivarel.Application.NavStore;

/// <summary>
/// 从盘读长尾异常解析应修复的相对路径（不依赖 UI）。
/// </summary>
public static class NavBinReadFailureRepairPresenter
{
    /// <summary>
    /// Both scans walk this list in order, so the first name that matches wins.
    /// </summary>
    private static readonly string[] CoreRelativeFiles =
    {
        "board.latest.bin",
        "board.money.bin",
        "names.bin",
        "meta.bin",
        "navbin.manifest.json",
        "active.json"
    };

    public static string? TryResolveRelativePath(Exception exception, string? boardPathHint = null)
    {
        if (exception is FileNotFoundException fnf)
        {
            var fromAbsolute = TryRelativeFromAbsolute(fnf.FileName);
            if (!string.IsNullOrWhiteSpace(fromAbsolute))
            {
                return fromAbsolute;
            }
        }

        var fromHint = TryRelativeFromAbsolute(boardPathHint);
        if (!string.IsNullOrWhiteSpace(fromHint))
        {
            return fromHint;
        }

        var message = exception?.Message ?? string.Empty;
        // Keywords are checked in the order money, names, meta, so a message naming both money and
        // meta gives board.money.bin.
        if (message.Contains("money", StringComparison.OrdinalIgnoreCase))
        {
            return "board.money.bin";
        }

        if (message.Contains("names", StringComparison.OrdinalIgnoreCase))
        {
            return "names.bin";
        }

        if (message.Contains("meta", StringComparison.OrdinalIgnoreCase))
        {
            return "meta.bin";
        }

        // Only these two exception types fall back to board.latest.bin; any other exception with
        // no clue returns null.
        if (exception is InvalidDataException or FileNotFoundException)
        {
            return "board.latest.bin";
        }

        return null;
    }

    public static string? ResolveCorruptProbeRelativePath(string? availabilityMessage)
    {
        var message = availabilityMessage ?? string.Empty;
        foreach (var relative in CoreRelativeFiles)
        {
            if (message.Contains(relative, StringComparison.OrdinalIgnoreCase))
            {
                // A match on active.json is redirected to board.latest.bin.
                return relative == "active.json" ? "board.latest.bin" : relative;
            }
        }

        // Unlike TryResolveRelativePath, this method never returns null; a message with no known
        // file name still yields board.latest.bin.
        return "board.latest.bin";
    }

    public static bool ShouldArmRepairForAvailability(string? availabilityKind)
    {
        return string.Equals(availabilityKind, "Corrupted", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>从绝对路径推断相对 nav 根的文件名（如 full\board.latest.bin）。</summary>
    public static string? TryRelativeFromAbsolute(string? absolutePath)
    {
        if (string.IsNullOrWhiteSpace(absolutePath))
        {
            return null;
        }

        // Backslashes become forward slashes so Windows paths and the "/hist/" search match the
        // same way.
        var normalized = absolutePath.Replace('\\', '/');
        foreach (var relative in CoreRelativeFiles)
        {
            if (normalized.EndsWith("/" + relative, StringComparison.OrdinalIgnoreCase)
                || normalized.EndsWith(relative, StringComparison.OrdinalIgnoreCase))
            {
                return relative;
            }
        }

        var histIndex = normalized.IndexOf("/hist/", StringComparison.OrdinalIgnoreCase);
        // Outside the core list, only paths under a hist folder resolve: "D:\nav\hist\x\a.bin"
        // gives "hist/x/a.bin".
        return histIndex >= 0 ? normalized[(histIndex + 1)..].TrimStart('/') : null;
    }
}
