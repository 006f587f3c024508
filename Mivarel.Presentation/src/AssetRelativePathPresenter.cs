/*
 * Finds the first existing candidate path by joining each relative path to baseDir in list order,
 * normalizing the result and testing it with the caller's predicate.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 相对路径拼接并取存在的首条绝对路径（文件系统检查由调用方注入）。
/// </summary>
public static class AssetRelativePathPresenter
{
    /// <summary>
    /// 按声明序拼接 <paramref name="baseDir"/> 与每条相对路径，求完整路径（默认 <see cref="Path.GetFullPath(string)"/>），
    /// 再用 <paramref name="exists"/> 判定；首条存在即返其路径。无匹配则 null。
    /// </summary>
    public static string? ResolveFirstExisting(
        string? baseDir,
        IReadOnlyList<string> relativePaths,
        Func<string, bool> exists,
        Func<string, string>? getFullPath = null)
    {
        // A null exists predicate returns null instead of throwing, while a null list throws on
        // Count.
        if (relativePaths.Count == 0 || exists is null)
        {
            return null;
        }

        var b = baseDir ?? string.Empty;
        foreach (var r in relativePaths)
        {
            if (string.IsNullOrWhiteSpace(r))
            {
                continue;
            }

            var combined = Path.Combine(b, r);
            // With a blank baseDir, Path.GetFullPath resolves against the process's current
            // directory; a supplied getFullPath replaces that step.
            var full = getFullPath is null
                ? Path.GetFullPath(combined)
                : getFullPath(combined);
            if (exists(full))
            {
                return full;
            }
        }

        return null;
    }
}
