namespace Mivarel.WinUiSetup.UI;

/// <summary>已有安装的探测，与安装目录选择的校验。</summary>
internal static class ExistingInstallGate
{
    internal enum Kind
    {
        None,
        Registered,
        DefaultRoot,
    }

    internal sealed record Result(Kind Kind, string? Path);

    /// <summary>先看卸载登记的 InstallLocation，再看默认安装根；目录里须有 installed.json 或 mivarel.exe。</summary>
    public static Result Probe()
    {
        try
        {
            var registered = ShortcutAndUninstall.TryGetRegisteredInstallLocation();
            if (!string.IsNullOrWhiteSpace(registered) && LooksInstalled(registered!))
            {
                return new Result(Kind.Registered, System.IO.Path.GetFullPath(registered!));
            }

            var defaultRoot = SetupPaths.DefaultProgramRoot;
            if (LooksInstalled(defaultRoot))
            {
                return new Result(Kind.DefaultRoot, defaultRoot);
            }
        }
        catch (Exception ex)
        {
            SetupLog.Warn("探测已有安装失败", ex);
        }

        return new Result(Kind.None, null);
    }

    /// <summary>拒绝非常规目录、Program Files、reparse point、不可写目录，以及与已有安装不同的目录。</summary>
    public static bool TryValidateTargetPath(string path, out string reason)
    {
        reason = string.Empty;
        string full;
        try
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                reason = "请选择安装目录。";
                return false;
            }

            full = System.IO.Path.GetFullPath(path.Trim());
            if (!UninstallInstallDirGate.IsSaneInstallDir(full))
            {
                reason = "不能安装到磁盘根目录、系统目录或用户目录本身，请选择（或新建）一个单独的文件夹。\r\n\r\n" + full;
                return false;
            }

            if (SetupPaths.LooksLikeProgramFiles(full))
            {
                reason = "请不要安装到 Program Files（需要管理员权限，自动升级会失败），请另选目录。\r\n\r\n" + full;
                return false;
            }

            InstallPathSecurity.EnsureNotReparsePoint(full, "安装目录");
        }
        catch (Exception ex)
        {
            reason = "安装目录无效：" + ex.Message;
            return false;
        }

        var existing = Probe();
        if (existing.Kind != Kind.None && !string.IsNullOrWhiteSpace(existing.Path)
            && !string.Equals(
                System.IO.Path.GetFullPath(existing.Path!).TrimEnd('\\', '/'),
                full.TrimEnd('\\', '/'),
                StringComparison.OrdinalIgnoreCase))
        {
            reason = "基金大师已安装在 " + existing.Path + "。\r\n如需换目录，请先卸载原安装。";
            return false;
        }

        if (!SetupPaths.IsDirectoryWritable(full))
        {
            reason = "安装目录不可写，请另选目录。\r\n\r\n" + full;
            return false;
        }

        return true;
    }

    private static bool LooksInstalled(string dir) =>
        File.Exists(System.IO.Path.Combine(dir, InstalledPackageMeta.FileName))
        || File.Exists(System.IO.Path.Combine(dir, "mivarel.exe"));
}
