/*
 * Validates strings from package data before they become file system paths under an install root.
 * NormalizeVersion and NormalizeRelativePath throw InvalidDataException on bad input and otherwise
 * return the trimmed, slash-normalized form. ResolveUnderRoot combines a normalized relative path
 * with the full root and checks the result with EnsureUnderRoot. EnsureDeletableChild also refuses
 * the root itself. EnsurePathChainNotEscapingViaReparse walks from a candidate up toward the root
 * and rejects any existing junction or symlink on the way. All root comparisons are ordinal and
 * case-insensitive.
 */
using System.Text.RegularExpressions;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 安装/映射前的路径安全校验。
/// </summary>
public static class InstallPathSecurity
{
    /// <summary>
    /// The first character must be a letter or digit, followed by up to 63 letters, digits, dots,
    /// underscores or hyphens, so the length is 1 to 64; "1.2.3-beta" passes and "-x" fails.
    /// </summary>
    private static readonly Regex VersionPattern = new(@"^[A-Za-z0-9][A-Za-z0-9._-]{0,63}$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static string NormalizeVersion(string version, string fieldName = "version")
    {
        if (string.IsNullOrWhiteSpace(version))
        {
            throw new InvalidDataException($"{fieldName} 为空。");
        }
        var v = version.Trim();
        // These checks run before the regex so that separators, colons and control characters get
        // the more specific path-character message.
        if (v is "." or ".." || v.Contains('/') || v.Contains('\\') || v.Contains(':') || v.Contains('\0') ||
            v.Any(char.IsControl))
        {
            throw new InvalidDataException($"{fieldName} 含非法路径字符。value={version}");
        }
        if (!VersionPattern.IsMatch(v))
        {
            throw new InvalidDataException($"{fieldName} 格式非法。value={version}");
        }
        return v;
    }

    /// <summary>校验/归一化相对路径（须为 /），用于 files[].path。</summary>
    public static string NormalizeRelativePath(string relative, string fieldName = "path")
    {
        if (string.IsNullOrWhiteSpace(relative))
        {
            throw new InvalidDataException($"{fieldName} 为空。");
        }
        // Backslashes are turned into forward slashes first, so "a\b" and "a/b" normalize alike
        // and the segment checks only need to split on one separator.
        var p = relative.Trim().Replace('\\', '/');
        if (p.Length == 0 || p.IndexOf('\0') >= 0 || p.Any(char.IsControl))
        {
            throw new InvalidDataException($"{fieldName} 含空段或控制字符。path={relative}");
        }
        // A leading "/" and any ':' are refused, which covers drive forms such as "C:x" and
        // alternate data stream names such as "file:stream".
        if (Path.IsPathRooted(p) || p.StartsWith("/", StringComparison.Ordinal) || p.Contains(':'))
        {
            throw new InvalidDataException($"{fieldName} 拒绝绝对路径/盘符/ADS。path={relative}");
        }
        var segments = p.Split('/');
        foreach (var seg in segments)
        {
            // Empty segments catch "a//b" and a trailing "a/", while "." and ".." catch traversal
            // such as "a/../../x".
            if (seg.Length == 0 || seg == "." || seg == "..")
            {
                throw new InvalidDataException($"{fieldName} 路径含空段或越界段。path={relative}");
            }
        }
        // Rejoining the unchanged segments gives back p itself, with backslashes already replaced.
        return string.Join('/', segments);
    }

    /// <summary>根目录 + 已 NormalizeRelativePath 后的相对路径（正斜杠）。</summary>
    public static string ResolveUnderRoot(string rootDir, string relativeForwardSlash)
    {
        if (string.IsNullOrWhiteSpace(rootDir))
        {
            throw new InvalidDataException("rootDir 为空。");
        }
        // The relative path is normalized again here, so an argument that skipped
        // NormalizeRelativePath still goes through the same checks.
        var rel = NormalizeRelativePath(relativeForwardSlash);
        var rootFull = Path.GetFullPath(rootDir.Trim());
        // GetFullPath collapses the combined path before EnsureUnderRoot compares it with the
        // root.
        var combined = Path.GetFullPath(Path.Combine(rootFull, rel.Replace('/', Path.DirectorySeparatorChar)));
        EnsureUnderRoot(rootFull, combined);
        return combined;
    }

    /// <summary>确保 candidate 全路径在 rootDir 之下（均 GetFullPath）。</summary>
    public static void EnsureUnderRoot(string rootDir, string candidateFullPath)
    {
        // Exactly one trailing separator is appended so that a root of "C:\App" does not match
        // "C:\AppData\x" by prefix; the second condition lets the root itself pass.
        var rootSlash = Path.GetFullPath(rootDir.Trim()).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
        var candidate = Path.GetFullPath(candidateFullPath);
        if (!candidate.StartsWith(rootSlash, StringComparison.OrdinalIgnoreCase) &&
            !string.Equals(candidate.TrimEnd('\\', '/'), rootSlash.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidDataException($"路径越界，指向根目录之外。root={rootSlash} path={candidate}");
        }
    }

    /// <summary>卸载删除/备份移动前：自身不得等于根，且须在根之下。</summary>
    public static void EnsureDeletableChild(string rootDir, string candidateFullPath)
    {
        // Both sides lose trailing separators, so "C:\App\" and "C:\App" compare equal and the
        // root is refused in either spelling.
        var rootNorm = Path.GetFullPath(rootDir.Trim()).TrimEnd('\\', '/');
        var candNorm = Path.GetFullPath(candidateFullPath).TrimEnd('\\', '/');
        if (string.Equals(rootNorm, candNorm, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidDataException($"禁止删除/移动根目录本身。path={candNorm}");
        }
        EnsureUnderRoot(rootNorm, candNorm);
    }

    /// <summary>
    /// 拒绝自身为 reparse point（junction / symlink）的路径；路径为空或不存在时直接放行。
    /// </summary>
    public static void EnsureNotReparsePoint(string path, string fieldName = "path")
    {
        // An empty or nonexistent path returns without a check, so a path that is not created yet
        // passes.
        if (string.IsNullOrWhiteSpace(path) || !Path.Exists(path))
        {
            return;
        }
        var attrs = File.GetAttributes(path);
        // Only this node's own attribute is tested; its parent directories are not inspected here.
        if ((attrs & FileAttributes.ReparsePoint) != 0)
        {
            throw new InvalidDataException($"{fieldName} 拒绝 reparse point/junction。path={path}");
        }
    }

    /// <summary>沿父链向上校验每个已存在节点都不是 reparse point，并要求最终真实路径在 root 之下。</summary>
    public static void EnsurePathChainNotEscapingViaReparse(string rootDir, string candidateFullPath)
    {
        var rootFull = Path.GetFullPath(rootDir.Trim());
        var candidate = Path.GetFullPath(candidateFullPath);
        // The lexical check runs first, before any file system lookups.
        EnsureUnderRoot(rootFull, candidate);
        var current = candidate;
        while (true)
        {
            // Nodes that do not exist yet are skipped, but the walk keeps climbing to their
            // existing parents.
            if (Path.Exists(current))
            {
                EnsureNotReparsePoint(current);
                EnsureUnderRoot(rootFull, Path.GetFullPath(current));
            }
            var parent = Path.GetDirectoryName(current);
            // The loop stops once the parent is the root, so the root itself is never tested. It
            // also stops at a drive root, where GetDirectoryName returns null. For example, with
            // root C:\App and candidate C:\App\a\b.dll, it checks b.dll, then a, then stops.
            if (string.IsNullOrEmpty(parent) || string.Equals(Path.GetFullPath(parent).TrimEnd('\\', '/'), rootFull.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
            {
                break;
            }
            current = parent;
        }
    }
}
