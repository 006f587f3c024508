/*
 * Maps the install and data paths to their volumes, adds up the bytes needed per volume, and
 * compares each total with that volume's free space. It returns one message line per volume that
 * is short of space. A path with no matching volume, or a volume whose free space cannot be read,
 * is logged and let through.
 */
namespace Mivarel.WinUiSetup;

/// <summary>
/// 安装前的磁盘空间门槛：在创建任何目录之前检查安装目录与数据根所在卷（按路径所属挂载点，目录可尚不存在）。
/// </summary>
internal static class DiskSpaceGate
{
    private const long Mb = 1024L * 1024L;

    /// <summary>程序：约 113 MB 的整包 + 解压后的程序文件 + app.prev 备份。</summary>
    public const long RequiredProgramBytes = 400 * Mb;

    /// <summary>数据：基础数据引导包 + 解压后的版本目录。</summary>
    public const long RequiredDataBytes = 200 * Mb;

    public sealed record Result(bool Ok, string Message);

    /// <summary>两处在同一卷时需要的空间相加。测不出可用空间（无对应卷）时放行并记日志。</summary>
    public static Result EnsureEnoughSpace(string installDir, string dataRoot)
    {
        var needs = new List<(string Label, string Path, DriveInfo? Drive, long Bytes)>
        {
            ("安装目录", installDir, FindDrive(installDir), RequiredProgramBytes),
            ("数据目录", dataRoot, FindDrive(dataRoot), RequiredDataBytes),
        };

        var lines = new List<string>();
        // Grouping by root joins both needs when they share a volume: on one drive 400 + 200 = 600
        // MB are required, and with 500 MB free the line reports 500 against 600.
        foreach (var group in needs.Where(n => n.Drive is not null).GroupBy(n => n.Drive!.RootDirectory.FullName, StringComparer.OrdinalIgnoreCase))
        {
            var drive = group.First().Drive!;
            var required = group.Sum(n => n.Bytes);
            long free;
            try
            {
                free = drive.AvailableFreeSpace;
            }
            catch (Exception ex)
            {
                SetupLog.Warn("读取磁盘可用空间失败。drive=" + drive.Name, ex);
                // A drive whose free space read throws is skipped, which counts the same as having
                // enough space.
                continue;
            }

            if (free < required)
            {
                // Integer division truncates, so 599.9 MB free shows as 599 MB.
                lines.Add($"{string.Join("、", group.Select(n => n.Label + " " + n.Path))}：所在磁盘 {drive.Name} 可用 {free / Mb} MB，需要 {required / Mb} MB。");
            }
        }

        if (lines.Count == 0)
        {
            return new Result(true, string.Empty);
        }

        return new Result(false, "磁盘空间不足，请清理后重试或改装到其它磁盘。\r\n" + string.Join("\r\n", lines));
    }

    /// <summary>挂载点最长匹配（Windows 为盘符，Mono 下为挂载目录）。</summary>
    private static DriveInfo? FindDrive(string path)
    {
        try
        {
            var full = Path.GetFullPath(path);
            DriveInfo? best = null;
            foreach (var drive in DriveInfo.GetDrives())
            {
                var root = drive.RootDirectory.FullName.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                // Both sides end in one separator, so /mnt/data2 does not match root /mnt/data.
                // The current best root is measured the same way, so only a strictly longer root
                // replaces it, and the first of equal-length roots stays.
                if ((full.TrimEnd('\\', '/') + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.OrdinalIgnoreCase)
                    && (best is null || root.Length > best.RootDirectory.FullName.TrimEnd('\\', '/').Length + 1))
                {
                    best = drive;
                }
            }

            return best;
        }
        catch (Exception ex)
        {
            // Any failure, such as GetFullPath rejecting the path, ends here; the null makes the
            // caller skip that need.
            SetupLog.Warn("定位磁盘失败。path=" + path, ex);
            return null;
        }
    }
}
