/*
 * Detects whether a mivarel process belonging to this installation is running, so an install or
 * upgrade can be refused with the message from BuildCloseAppFirstMessage. A process counts when
 * its executable lies under the preferred or registered install folder, or sits beside an
 * installed.json. When its path cannot be read, the check instead asks whether either folder looks
 * like an install root.
 */
using System.Diagnostics;

namespace Mivarel.WinUiSetup;

/// <summary>安装/覆盖前：禁止在 mivarel.exe 运行时执行。</summary>
internal static class RunningAppGate
{
    /// <summary>
    /// Returns true on the first "mivarel" process that appears to belong to this app, and reports its
    /// path when one is known.
    /// </summary>
    public static bool IsFundMasterRunning(string? preferredInstallDir, out string? runningPath)
    {
        runningPath = null;
        var registered = ShortcutAndUninstall.TryGetRegisteredInstallLocation();
        foreach (var proc in Process.GetProcessesByName("mivarel"))
        {
            try
            {
                string? path = null;
                try
                {
                    // Reading MainModule can throw, for example when the process belongs to
                    // another user. The catch then treats the process as running only if the
                    // preferred or registered folder looks installed, and reports that folder
                    // instead of an exe path.
                    path = proc.MainModule?.FileName;
                }
                catch
                {
                    // 无权限读路径时，用注册表/安装目录兜底
                    if (LooksLikeInstallRoot(preferredInstallDir) || LooksLikeInstallRoot(registered))
                    {
                        runningPath = preferredInstallDir ?? registered;
                        return true;
                    }
                    continue;
                }

                if (string.IsNullOrWhiteSpace(path))
                    continue;

                if (IsFundMasterExe(path, preferredInstallDir, registered))
                {
                    runningPath = path;
                    return true;
                }
            }
            finally
            {
                // Each inspected process object is disposed here, including the one on which the
                // method returns.
                proc.Dispose();
            }
        }

        return false;
    }

    public static string BuildCloseAppFirstMessage(string? runningPath)
    {
        // With no known path, the message ends after its fixed text; otherwise the path follows
        // after a blank line.
        var detail = string.IsNullOrWhiteSpace(runningPath)
            ? string.Empty
            : "\r\n\r\n进程：" + runningPath;
        return "检测到基金大师正在运行。\r\n请先完全退出程序（含托盘图标）后再安装或升级。" + detail;
    }

    private static bool IsFundMasterExe(
        string processPath,
        string? preferredInstallDir,
        string? registered)
    {
        if (UninstallInstallDirGate.IsPathUnderInstallDir(processPath, preferredInstallDir))
            return true;
        if (UninstallInstallDirGate.IsPathUnderInstallDir(processPath, registered))
            return true;

        // 进程名为 mivarel 且位于典型安装目录（含 installed.json）
        try
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(processPath));
            if (string.IsNullOrWhiteSpace(dir))
                return false;
            return File.Exists(Path.Combine(dir, "installed.json"));
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// A folder qualifies if it holds mivarel.exe or installed.json, or if
    /// UninstallInstallDirGate.IsSaneInstallDir accepts it; any path error yields false.
    /// </summary>
    private static bool LooksLikeInstallRoot(string? dir)
    {
        if (string.IsNullOrWhiteSpace(dir))
            return false;
        try
        {
            var full = Path.GetFullPath(dir.Trim());
            return File.Exists(Path.Combine(full, "mivarel.exe"))
                   || File.Exists(Path.Combine(full, "installed.json"))
                   || UninstallInstallDirGate.IsSaneInstallDir(full);
        }
        catch
        {
            return false;
        }
    }
}
