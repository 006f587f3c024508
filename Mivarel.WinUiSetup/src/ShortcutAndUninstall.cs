/*
 * Installs and removes this program's Windows integration. It copies the installer exe into the
 * install directory as a stable uninstall entry, creates .lnk shortcuts through the WScript.Shell
 * COM object, and writes or deletes a per-user uninstall registry key. The start-menu branch of
 * CreateShortcuts and RegisterUninstall both go through EnsureSetupCopiedToInstallDir, so the
 * uninstall shortcut and UninstallString name the same copied file. Uninstall resolves the install
 * directory (falling back to the registry), passes the gate checks, then removes program files by
 * manifest, shortcuts, the registry key and optionally user data. Program-file removal fails
 * closed by throwing, while the shortcut folder, app.prev, empty-directory and data cleanups only
 * log warnings.
 */
using System.Runtime.InteropServices;
using System.Linq;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 快捷方式和卸载注册表。
/// </summary>
public static class ShortcutAndUninstall
{
    public const string UninstallKeyName = "MIVAREL88WinUI";
    /// <summary>
    /// Used both as the registry DisplayName value and as the Start menu folder name, so
    /// RemoveShortcuts finds the same folder CreateShortcuts made.
    /// </summary>
    public const string DisplayName = "基金大师";

    /// <summary>
    /// installer 自身落盘到安装目录的固定文件名。
    /// 卸载注册表 / 开始菜单"卸载"快捷方式全部指向这个稳定路径，
    /// 不再指向用户可能运行过的临时目录，避免升级/移动下载目录后卸载器丢失。
    /// </summary>
    public const string InstalledSetupFileName = "lorsatia.exe";

    public static string GetInstalledSetupPath(string installDir)
    {
        // GetFullPath resolves a relative installDir against the current working directory, e.g.
        // "C:\Apps\X" gives "C:\Apps\X\lorsatia.exe".
        return Path.Combine(Path.GetFullPath(installDir), InstalledSetupFileName);
    }

    public static bool ShouldCopySetupToInstallDir(string sourceSetupPath, string installDir)
    {
        // A blank or missing source yields false, so no copy is attempted and the caller's
        // existence check on the target decides the outcome.
        if (string.IsNullOrWhiteSpace(sourceSetupPath) || !File.Exists(sourceSetupPath))
        {
            return false;
        }

        var targetSetupPath = GetInstalledSetupPath(installDir);
        // Full paths are compared case-insensitively, so running the already-installed copy from
        // the install directory does not try to copy a file onto itself.
        return !string.Equals(
            Path.GetFullPath(sourceSetupPath),
            Path.GetFullPath(targetSetupPath),
            StringComparison.OrdinalIgnoreCase);
    }

    public static string EnsureSetupCopiedToInstallDir(string installDir, string? sourceSetupPath = null)
    {
        // Throws on null, empty or whitespace; CreateDirectory does nothing if the directory
        // already exists.
        ArgumentException.ThrowIfNullOrWhiteSpace(installDir);
        Directory.CreateDirectory(installDir);

        // Source fallback order: the given path, then the running installer's own exe (under Mono
        // Environment.ProcessPath names the mono binary), then a copy next to the app base directory.
        var source = sourceSetupPath;
        if (string.IsNullOrWhiteSpace(source) || !File.Exists(source))
        {
            // The null-coalescing only covers a null Location; an empty Location is not replaced
            // by ProcessPath and falls through to the base-directory candidate below.
            source = System.Reflection.Assembly.GetEntryAssembly()?.Location ?? Environment.ProcessPath;
        }
        if (string.IsNullOrWhiteSpace(source) || !File.Exists(source))
        {
            // This last candidate is not checked for existence here; if it is missing,
            // ShouldCopySetupToInstallDir returns false and the check below throws unless a target
            // copy already exists.
            source = Path.Combine(AppContext.BaseDirectory, InstalledSetupFileName);
        }

        var targetSetupPath = GetInstalledSetupPath(installDir);
        // Skipped when source and target are the same file, in which case the target already
        // exists and is returned.
        if (ShouldCopySetupToInstallDir(source, installDir))
        {
            File.Copy(source, targetSetupPath, overwrite: true);
        }

        // 即使安装包已经直接运行, 也再确认一次稳定卸载入口存在。
        // 卸载注册表永远不能依赖临时目录里的原始 setup exe。
        if (!File.Exists(targetSetupPath))
        {
            // Failing here keeps callers from registering an uninstall entry or shortcut that
            // points to a file that is not there.
            throw new FileNotFoundException(
                "无法将安装器复制到安装目录，卸载登记将不可用: " + targetSetupPath,
                targetSetupPath);
        }
        return targetSetupPath;
    }

    public static void CreateShortcuts(string installDir, bool desktop, bool startMenu)
    {
        // Nothing is created when the main exe is absent, including the uninstall shortcut.
        var appPath = Path.Combine(installDir, "mivarel.exe");
        if (!File.Exists(appPath))
        {
            return;
        }

        if (desktop)
        {
            var desktopPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                "基金大师.lnk");
            CreateShortcut(desktopPath, appPath, installDir, "易天富基金大师");
        }

        // Mono reports no Programs folder: a relative 基金大师 folder would land in the working directory.
        if (startMenu && Environment.GetFolderPath(Environment.SpecialFolder.Programs).Length > 0)
        {
            var programsDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Programs),
                DisplayName);
            Directory.CreateDirectory(programsDir);
            CreateShortcut(Path.Combine(programsDir, "基金大师.lnk"), appPath, installDir, "易天富基金大师");

            // May throw FileNotFoundException after the app's Start menu shortcut has already been
            // written.
            var setupPath = EnsureSetupCopiedToInstallDir(installDir);
            // The uninstall shortcut runs the copied installer with the "/uninstall" argument,
            // matching the registry UninstallString.
            CreateShortcut(
                Path.Combine(programsDir, "卸载 基金大师.lnk"),
                setupPath,
                installDir,
                "卸载基金大师",
                "/uninstall");
        }
    }

    public static void RegisterUninstall(string installDir, string version)
    {
        // Copying happens first so a failure throws before the registry is touched; the key lives
        // under HKCU, so it is a per-user registration.
        var setupPath = EnsureSetupCopiedToInstallDir(installDir);

        using var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
            @"Software\Microsoft\Windows\CurrentVersion\Uninstall\MIVAREL88WinUI");
        // If the key cannot be created, registration is skipped without error.
        if (key is null)
        {
            return;
        }

        key.SetValue("DisplayName", DisplayName);
        key.SetValue("DisplayVersion", version);
        key.SetValue("Publisher", "torvaza");
        key.SetValue("InstallLocation", installDir);
        // The path is quoted so spaces survive, e.g. "C:\Program Files\X\lorsatia.exe" /uninstall.
        key.SetValue("UninstallString", $"\"{setupPath}\" /uninstall");
        key.SetValue("DisplayIcon", Path.Combine(installDir, "mivarel.exe"));
        // Windows reads NoModify and NoRepair set to DWORD 1 to hide the Modify and Repair actions
        // for this entry.
        key.SetValue("NoModify", 1, Microsoft.Win32.RegistryValueKind.DWord);
        key.SetValue("NoRepair", 1, Microsoft.Win32.RegistryValueKind.DWord);
    }

    public static string? TryGetRegisteredInstallLocation()
    {
        using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(
            @"Software\Microsoft\Windows\CurrentVersion\Uninstall\MIVAREL88WinUI");
        // Returns null when the key is missing or the value is not a string.
        return key?.GetValue("InstallLocation") as string;
    }

    public static void UnregisterUninstall()
    {
        // throwOnMissingSubKey false lets a repeated uninstall run without error.
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(
            @"Software\Microsoft\Windows\CurrentVersion\Uninstall\MIVAREL88WinUI",
            throwOnMissingSubKey: false);
    }

    public static void RemoveShortcuts()
    {
        // Deleting the desktop shortcut is not wrapped, so a failure here propagates to the
        // caller.
        var desktopPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
            "基金大师.lnk");
        if (File.Exists(desktopPath))
        {
            File.Delete(desktopPath);
        }

        // When Programs is empty, as under Mono, this Combine yields a relative path; the
        // IsPathRooted check below then skips deletion rather than removing a folder in the
        // working directory.
        var programsDir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Programs),
            DisplayName);
        // 这纯粹是开始菜单快捷方式目录，清不掉不影响卸载生命周期 -> warn 即足够，
        // 不升级为 throw（与程序文件删除不同：那里清不掉 = 升级会复用脏目录）。
        if (Path.IsPathRooted(programsDir) && Directory.Exists(programsDir))
        {
            try
            {
                Directory.Delete(programsDir, recursive: true);
            }
            catch (Exception ex)
            {
                SetupLog.Warn($"删除开始菜单快捷方式目录失败。path={programsDir}", ex);
            }
        }
    }

    /// <param name="removeData">删数据：data、account（及旧兼容 catalog 等 LocalAppData\MIVAREL88 根下除 logs 外子项）。</param>
    /// <param name="removeAccount">与 <paramref name="removeData"/> 同为 true 时走整表扫除（保留 logs）；单独为 true 时仅删 account 目录。</param>
    public static void Uninstall(string installDir, bool removeData, bool removeAccount)
    {
        if (string.IsNullOrWhiteSpace(installDir))
        {
            // If the registry has no location either, file removal is skipped but shortcuts, the
            // registry key and data are still cleaned.
            installDir = TryGetRegisteredInstallLocation();
        }

        if (!string.IsNullOrWhiteSpace(installDir))
        {
            // 安全门（对齐 client updater 的安全底线）：拒绝非常规安装目录，避免误删
            if (!UninstallInstallDirGate.IsSaneInstallDir(installDir))
            {
                throw new InvalidOperationException(
                    UninstallInstallDirGate.FormatNotSaneMessage(installDir));
            }

            // Runs after the sanity gate, so a process check is only made for a directory that
            // passed it.
            if (UninstallInstallDirGate.IsMivarelProcessRunningIn(installDir))
            {
                throw new InvalidOperationException(
                    UninstallInstallDirGate.FormatProcessRunningMessage(installDir));
            }

            // 程序文件删除必须 fail-closed：删不掉却继续，下次装包就会复用留有本地
            // 用户文件的脏目录（见 RemoveProgramFilesByManifest 注释）。
            try
            {
                // Any failure here throws before shortcuts and the registry key are removed,
                // leaving the uninstall entry in place for another attempt.
                RemoveProgramFilesByManifest(installDir);
            }
            catch (Exception ex) when (ex is not InvalidOperationException)
            {
                throw new InvalidOperationException("按 manifest 卸载程序文件失败：" + ex.Message, ex);
            }
        }

        RemoveShortcuts();
        UnregisterUninstall();

        // Both flags wipe the whole LocalAppData root except logs; e.g. removeData true with
        // removeAccount false deletes only DefaultDataRoot.
        if (removeData && removeAccount)
        {
            TryWipeLocalMivarel88RootKeepLogs(SetupPaths.LocalMivarel88Root);
        }
        else
        {
            if (removeData)
            {
                TryDeleteDir(SetupPaths.DefaultDataRoot);
            }

            if (removeAccount)
            {
                TryDeleteDir(Path.Combine(SetupPaths.LocalMivarel88Root, "account"));
            }
        }
    }

    /// <summary>
    /// 仅删除安装 manifest 列出的相对路径、安装元文件及 <c>app.prev</c>，
    /// 保留 <c>data/</c>；绝不 recursive 删根下全部文件。
    /// </summary>
    public static void RemoveProgramFilesByManifest(string installDir)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(installDir);
        // The gate is checked again on the trimmed full path because this public method can be
        // called without going through Uninstall.
        var full = Path.GetFullPath(installDir.Trim());
        if (!UninstallInstallDirGate.IsSaneInstallDir(full))
        {
            throw new InvalidOperationException(
                UninstallInstallDirGate.FormatNotSaneMessage(full));
        }

        // fail-closed（对齐 client）：manifest 读不出即拒绝，不按任意列表删除文件。
        ProgramZipManifestGate.InstalledManifest installedManifest;
        try
        {
            installedManifest = ProgramZipManifestGate.ReadInstalledManifest(full);
        }
        catch (Exception ex) when (ex is InvalidDataException
                                   || ex is System.Text.Json.JsonException
                                   || ex is IOException)
        {
            // Only the listed exception types are converted; any other exception from reading the
            // manifest propagates as is.
            throw new InvalidOperationException(
                "无法读取安装 manifest，已拒绝卸载以保护用户文件。" + ex.Message, ex);
        }

        if (!InstalledPackageMeta.TryReadVersion(full, out var installVersion)
            || string.IsNullOrWhiteSpace(installVersion))
        {
            throw new InvalidOperationException("installed.json 缺少 version，拒绝按 manifest 卸载。");
        }

        // A blank manifest version skips this check; otherwise values are trimmed and compared
        // case-insensitively, so "1.2.0" matches " 1.2.0 ".
        if (!string.IsNullOrWhiteSpace(installedManifest.Version)
            && !string.Equals(
                installedManifest.Version.Trim(),
                installVersion.Trim(),
                StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidOperationException(
                $"安装版本与 manifest 版本不符，拒绝卸载。installed={installVersion} manifest={installedManifest.Version}");
        }

        // Case-insensitive set, so "App/a.dll" and "app/A.dll" collapse into one delete, matching
        // Windows path semantics.
        var toDeleteRel = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // 全部由 manifest 的相对路径得出（逐项规范化校验）。
        foreach (var p in installedManifest.RelativePaths)
        {
            toDeleteRel.Add(ProgramZipManifestGate.NormalizeSafeRelativePath(p, "uninstall path"));
        }

        // 额外：卸载器自带的安装元文件（installer 自身稳定入口 + 升级遗留）
        toDeleteRel.Add("program_manifest.json");
        toDeleteRel.Add("installed.json");
        toDeleteRel.Add(InstalledSetupFileName);
        toDeleteRel.Add("pending-update.json");

        foreach (var rel in toDeleteRel)
        {
            // Manifest paths use '/'; on Windows "bin/x.dll" becomes "bin\x.dll" before being
            // resolved under the install root.
            var local = rel.Replace('/', Path.DirectorySeparatorChar);
            var abs = Path.GetFullPath(Path.Combine(full, local));
            // The root check runs on the path after GetFullPath has resolved any ".." segments, so
            // it sees the final target.
            InstallPathSecurity.EnsureUnderRoot(full, abs);
            // Absent files are skipped, so a partly removed install can be uninstalled again;
            // listed entries that are directories are not deleted here.
            if (File.Exists(abs))
            {
                File.Delete(abs);
            }
        }

        var prev = Path.Combine(full, "app.prev");
        if (Directory.Exists(prev))
        {
            InstallPathSecurity.EnsureUnderRoot(full, prev);
            try
            {
                Directory.Delete(prev, recursive: true);
            }
            catch (Exception ex)
            {
                // 回滚备份目录清不掉不影响启动，只留 warn 诊断。
                SetupLog.Warn("卸载时删除 app.prev 失败。path=" + prev, ex);
            }
        }

        // Pruning runs first so the root is deleted only when nothing at all remains; the
        // non-recursive delete cannot remove leftover content.
        PruneEmptyDirectoriesUnder(full);
        if (Directory.Exists(full) && !Directory.EnumerateFileSystemEntries(full).Any())
        {
            try
            {
                Directory.Delete(full, recursive: false);
            }
            catch (Exception ex)
            {
                // 卸载收尾：空目录因被外部进程占住删不掉不影响核心结果
                // （约束层 process-running gate 已尽力拦截锁定场景）。warn 诊断。
                SetupLog.Warn("卸载后删除空安装目录失败。path=" + full, ex);
            }
        }
    }

    private static void PruneEmptyDirectoriesUnder(string root)
    {
        if (!Directory.Exists(root))
        {
            return;
        }

        // Sorting by descending length visits children before parents, because a child path is
        // always longer than its parent; e.g. root\a\b is removed before root\a, which is then
        // empty and removed in the same pass.
        var directories = Directory.GetDirectories(root, "*", SearchOption.AllDirectories)
            .OrderByDescending(d => d.Length)
            .ToArray();

        foreach (var dir in directories)
        {
            // Each directory has its own try, so one locked directory does not stop the others
            // from being pruned.
            try
            {
                InstallPathSecurity.EnsureUnderRoot(root, dir);
                // 只删除空目录；非空说明有用户内容
                if (!Directory.EnumerateFileSystemEntries(dir).Any())
                {
                    Directory.Delete(dir, recursive: false);
                }
            }
            catch (Exception ex)
            {
                // 卸载善意尝试性清理：清不掉空目录属无损残留，不应让卸载失败，留 warn 诊断即可。
                SetupLog.Warn(
                    "修剪空目录失败（可能锁定）。path=" + dir, ex);
            }
        }
    }

    /// <summary>
    /// 删除 <paramref name="localMivarel88Root"/> 根下除 <c>logs</c> 外的一级子项（文件/目录），同样结构化删除。
    /// </summary>
    public static int TryWipeLocalMivarel88RootKeepLogs(string localMivarel88Root)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(localMivarel88Root);
        // Returns the number of top-level entries handled, or 0 when the root does not exist.
        var full = Path.GetFullPath(localMivarel88Root.Trim());
        if (!Directory.Exists(full))
        {
            return 0;
        }

        var removed = 0;
        foreach (var entry in Directory.EnumerateFileSystemEntries(full))
        {
            var name = Path.GetFileName(entry);
            // Only a top-level entry named logs, compared case-insensitively, is kept; e.g. data,
            // account, logs and catalog.json yield 3 when all deletions succeed.
            if (string.Equals(name, "logs", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            try
            {
                if (Directory.Exists(entry))
                {
                    Directory.Delete(entry, recursive: true);
                }
                else if (File.Exists(entry))
                {
                    File.Delete(entry);
                }

                // Also counts an entry that disappeared between enumeration and deletion, since
                // neither branch ran but nothing threw.
                removed++;
            }
            catch (Exception ex)
            {
                // 清空 LocalAppData\MIVAREL88：单个一级子项清不掉不影响其他项（循环本就逐项 best-effort）；
                // 相当于"最大努力清空"，失败残留属可接受的无损状态，留 warn 诊断。
                SetupLog.Warn(
                    "清理 LocalAppData\\MIVAREL88 子项失败。path=" + entry, ex);
            }
        }

        return removed;
    }

    /// <summary>
    /// Swallows every failure after logging, so data removal never makes Uninstall fail.
    /// </summary>
    private static void TryDeleteDir(string path)
    {
        try
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, recursive: true);
            }
        }
        catch (Exception ex)
        {
            // 删数据目录（data/account）清不掉：卸载照常结束，
            // 只留诊断，保持最大努力的契约（locked 时静默失败）。
            SetupLog.Warn("TryDeleteDir 失败。path=" + path, ex);
        }
    }

    private static void CreateShortcut(
        string lnkPath,
        string targetPath,
        string workingDirectory,
        string description,
        string? arguments = null)
    {
        Type? shellType = null;
        // A null ProgID result or Mono's NotImplementedException both end here with no shortcut
        // and no error.
        try { shellType = Type.GetTypeFromProgID("WScript.Shell"); } catch (NotImplementedException) { } // Mono: no COM activation
        if (shellType is null)
        {
            return;
        }

        var shell = Activator.CreateInstance(shellType);
        if (shell is null)
        {
            return;
        }

        // All calls on the shell object are late-bound through reflection, so no interop assembly
        // is needed.
        object link = shellType.InvokeMember(
            "CreateShortcut",
            System.Reflection.BindingFlags.InvokeMethod,
            null,
            shell,
            new object[] { lnkPath })!;

        try
        {
            SetComProp(link, "TargetPath", targetPath);
            SetComProp(link, "WorkingDirectory", workingDirectory);
            SetComProp(link, "Description", description);
            // Only the uninstall shortcut passes arguments; the app shortcuts leave Arguments
            // unset.
            if (!string.IsNullOrEmpty(arguments))
            {
                SetComProp(link, "Arguments", arguments!);
            }

            // Nothing is written to disk until Save is invoked after all properties are set.
            link.GetType().InvokeMember(
                "Save",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                link,
                null);
        }
        finally
        {
            // Releasing the link and then the shell frees the COM objects immediately instead of
            // waiting for garbage collection.
            if (Marshal.IsComObject(link))
            {
                Marshal.FinalReleaseComObject(link);
            }
            if (Marshal.IsComObject(shell))
            {
                Marshal.FinalReleaseComObject(shell);
            }
        }
    }

    /// <summary>
    /// 通过反射设置 COM 属性。
    /// </summary>
    private static void SetComProp(object target, string name, string value)
    {
        // Sets a named property on a late-bound object by reflection with one string argument;
        // CreateShortcut uses it for each shortcut field.
        target.GetType().InvokeMember(
            name,
            System.Reflection.BindingFlags.SetProperty,
            null,
            target,
            new object[] { value });
    }
}
