/*
 * Accepts a path only if it is non-blank, not rooted with a slash or backslash, and has no empty,
 * "." or ".." segment.
 */
namespace Mivarel.Presentation;

public static class PathSafetyPresenter
{
    public static bool IsSafeRelativePath(string? relativePath)
    {
        if (string.IsNullOrWhiteSpace(relativePath)) return false;
        ReadOnlySpan<char> rel = relativePath.AsSpan().Trim();
        if (rel.Length == 0) return false;
        if (rel[0] == '/' || rel[0] == '\\') return false;
        // Trim('/') drops trailing slashes, so "a/b/" passes, while "a//b" fails on its empty
        // segment.
        var normalized = relativePath.Replace('\\', '/').Trim('/');
        foreach (var part in normalized.Split('/'))
        {
            if (part == "." || part == ".." || part.Length == 0) return false;
        }

        return true;
    }
}
