/*
 * Holds the product folder names and derives the default paths: the system drive root, the default
 * program root on it, and the per-user product root under LocalApplicationData with its data and
 * account folders. The data root alone can be redirected by an environment variable. Two helpers
 * tell whether a path lies under either Program Files folder and whether a folder accepts writes.
 */
using System.IO;

namespace Mivarel.WinUiSetup;

public static class SetupPaths
{
    public const string ProductFolderName = "MIVAREL88";
    public const string DefaultAppFolderName = "App";
    public const string DefaultDataFolderName = "data";
    public const string InstallFolderName = "基金大师";

    /// <summary>当前机器系统盘根（按 %SystemRoot%，常见 C:\）。</summary>
    public static string SystemDriveRoot
    {
        get
        {
            // Tries the root of the System special folder, then the root of
            // Environment.SystemDirectory, and uses the literal C:\ when neither yields one.
            var systemDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
            var root = string.IsNullOrWhiteSpace(systemDir) ? null : Path.GetPathRoot(systemDir);
            if (string.IsNullOrWhiteSpace(root))
                root = string.IsNullOrWhiteSpace(Environment.SystemDirectory) ? "C:\\" : Path.GetPathRoot(Environment.SystemDirectory) ?? "C:\\";
            return root;
        }
    }

    /// <summary>本机产品根：<c>%LocalApplicationData%\MIVAREL88</c>。</summary>
    public static string LocalMivarel88Root =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ProductFolderName);

    /// <summary>默认安装根：<c>%SystemRoot%\基金大师\</c>（通常 <c>C:\基金大师\</c>）。</summary>
    public static string DefaultProgramRoot => Path.Combine(SystemDriveRoot, InstallFolderName);

    /// <summary>默认应用数据根：<c>%LocalApplicationData%\MIVAREL88\data</c>。</summary>
    public static string DefaultDataRoot
    {
        get
        {
            // A non-blank MIVAREL88_SETUP_DATA_ROOT, trimmed and made absolute, replaces the
            // default; the variable is re-read on every access.
            var custom = Environment.GetEnvironmentVariable("MIVAREL88_SETUP_DATA_ROOT");
            if (!string.IsNullOrWhiteSpace(custom))
                return Path.GetFullPath(custom.Trim());
            return Path.Combine(LocalMivarel88Root, DefaultDataFolderName);
        }
    }

    /// <summary>账号默认根（会话/Token）。</summary>
    public static string DefaultAccountRoot =>
        Path.Combine(LocalMivarel88Root, "account");

    /// <summary>路径是否位于 Program Files。</summary>
    public static bool LooksLikeProgramFiles(string path)
    {
        if (string.IsNullOrWhiteSpace(path)) return false;
        var full = Path.GetFullPath(path.Trim());
        var pf = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        var pfx = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        return StartsWithDir(full, pf) || StartsWithDir(full, pfx);
    }

    /// <summary>
    /// Creates the folder if needed, then writes and deletes a uniquely named probe file. Any
    /// exception gives false, and a folder created here is left in place.
    /// </summary>
    public static bool IsDirectoryWritable(string path)
    {
        try
        {
            Directory.CreateDirectory(path);
            var probe = Path.Combine(path, ".mivarel88_write_probe_" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(probe, "ok");
            File.Delete(probe);
            return true;
        }
        catch
        {
            return false;
        }
    }

    private static bool StartsWithDir(string fullPath, string root)
    {
        if (string.IsNullOrWhiteSpace(root)) return false;
        // A separator is appended to both sides so a match happens only at a folder boundary:
        // C:\Program FilesX\a is not under C:\Program Files, but C:\Program Files itself is.
        var r = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
        return (Path.GetFullPath(fullPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar)
            .StartsWith(r, StringComparison.OrdinalIgnoreCase);
    }
}
