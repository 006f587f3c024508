/*
 * When both the LocalAppData data root and the exe-side data root pass the usability check, the
 * exe-side directory is renamed to a timestamped name in the same parent, which leaves the local
 * root as the only usable one. Each outcome comes back as a Result instead of an exception, and
 * callers can inject the clock, the usability check and the move to drive it in tests.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 可用 <c>data</c> 唯一化：LocalAppData 优先生效；exe 旁可用树归档为 <c>data.archived_{UtcYmdHms}</c>。
/// 不自动迁移、不删除任何文件，仅移动 exe 侧目录。
/// </summary>
public static class NavDataRootDualArchivePresenter
{
    public const string ArchivedNamePrefix = "data.archived_";

    /// <summary>
    /// Attempted stays false for every rejection up to and including the usability check. Archived
    /// is true only when the move returns without throwing, and ArchivedPath is set only in that
    /// case.
    /// </summary>
    public sealed record Result(
        bool Attempted,
        bool Archived,
        string? ArchivedPath,
        string Message);

    public static Result TryArchiveExeSideWhenBothUsable(
        string localDataRoot,
        string exeDataRoot,
        DateTimeOffset? utcNow = null,
        Func<string, bool>? isUsable = null,
        Action<string, string>? moveDirectory = null)
    {
        isUsable ??= path => AppLocalDataPathPresenter.IsUsableNavDataRoot(path, File.Exists);
        moveDirectory ??= (src, dest) => Directory.Move(src, dest);

        if (string.IsNullOrWhiteSpace(localDataRoot) || string.IsNullOrWhiteSpace(exeDataRoot))
            return new Result(false, false, null, "路径不能为空");

        string localFull;
        string exeFull;
        try
        {
            localFull = Path.GetFullPath(localDataRoot.Trim());
            exeFull = Path.GetFullPath(exeDataRoot.Trim());
        }
        catch (Exception)
        {
            return new Result(false, false, null, "路径无效");
        }

        // The comparison ignores case, so two spellings of the same folder that differ only in
        // letter case count as one root and nothing is moved.
        if (string.Equals(localFull, exeFull, StringComparison.OrdinalIgnoreCase))
            return new Result(false, false, null, "两侧为同一路径");

        // Trailing separators are trimmed first because otherwise a path ending in a separator
        // would give an empty folder name and slip past the prefix check.
        var exeFolderName = Path.GetFileName(exeFull.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        // A folder that already carries the archive prefix is left alone, so repeated calls never
        // archive an archive.
        if (exeFolderName.StartsWith(ArchivedNamePrefix, StringComparison.OrdinalIgnoreCase))
            return new Result(false, false, null, "exe 侧已是归档目录名");

        if (!isUsable(localFull) || !isUsable(exeFull))
            return new Result(false, false, null, "两侧数据根均不可用");

        // The stamp is 14 digits at UTC second resolution, taken from utcNow when it is supplied.
        var stamp = (utcNow ?? DateTimeOffset.UtcNow).ToString("yyyyMMddHHmmss");
        var parent = Path.GetDirectoryName(exeFull) ?? string.Empty;
        if (string.IsNullOrWhiteSpace(parent))
            return new Result(true, false, null, "无法解析 exe data 父目录");

        var archiveName = ArchivedNamePrefix + stamp;
        var archiveFull = Path.Combine(parent, archiveName);
        // If a folder or file with that name already exists, for example after two runs in the
        // same second, the first 8 hex digits of a new Guid are appended after an underscore.
        if (Directory.Exists(archiveFull) || File.Exists(archiveFull))
            archiveFull = Path.Combine(parent, ArchivedNamePrefix + stamp + "_" + Guid.NewGuid().ToString("N")[..8]);

        try
        {
            moveDirectory(exeFull, archiveFull);
            return new Result(true, true, archiveFull, "已将 exe 侧 data 归档；现行使用 LocalAppData 数据根");
        }
        catch (Exception)
        {
            // Any exception from the move gives Attempted true and Archived false; the exception
            // itself is not passed on.
            return new Result(true, false, null, "归档移动失败");
        }
    }

    /// <summary>两侧均可用、优先 LocalAppData 时的警告文案。</summary>
    public static string FormatPreferLocalWarn(string archiveMessage, string localRoot, string exeRoot) =>
        "LocalAppData 与 exe 旁均有可用 data，优先 LocalAppData；archive=" + archiveMessage
        + " local=" + localRoot + " exe=" + exeRoot;
}
