/*
 * Parses the setup command line into an immutable option set, and runs a console-only install
 * check. That check locates the program package, checks disk space, extracts the package,
 * optionally registers shortcuts, installs data into the default data root and verifies that the
 * main program would resolve the same data root. A small lock-guarded logger appends timestamped
 * lines under the local product folder and swallows its own failures. Most package-source checks
 * forward to the shared download gate, while zip file names and the pair of SHA values are
 * validated here.
 */
using System.IO;
using Mivarel.Application.Security;
using Mivarel.Presentation;

namespace Mivarel.WinUiSetup;

/// <summary>命令行开关。</summary>
public sealed class SetupCli
{
    /// <summary>
    /// Set by either /uninstall or --uninstall.
    /// </summary>
    public bool Uninstall { get; init; }

    /// <summary>自动化验收：解析并安装到临时目录（或 <see cref="InstallDir"/>），不弹 UI。</summary>
    public bool Smoke { get; init; }

    /// <summary>强制安装目录（AutoInstall）。</summary>
    public string? InstallDir { get; init; }

    /// <summary>首装 / 引导包：跳过磁盘空间门槛（仍由 tail-meta 校验）。</summary>
    public bool ForceSlim { get; init; }

    /// <summary>
    /// Defaults to true, so an instance built without Parse still asks for both shortcuts; Parse
    /// keeps the same default.
    /// </summary>
    public bool DesktopShortcut { get; init; } = true;
    public bool StartMenuShortcut { get; init; } = true;

    /// <summary>安装成功后撤销升级跳板/引导锚点。</summary>
    public bool PostInstall { get; init; }

    /// <summary>撤销跳板：指定待安装的 app_version（防误撤）。</summary>
    public string? Version { get; init; }

    /// <summary>安装向导为 true；静默升级跳板为 false。</summary>
    public bool Launch { get; init; }

    /// <summary>仅渲染指定页面后退出（UI 预览窗）。</summary>
    public string? UiPreviewPath { get; init; }

    /// <summary>自动安装（静默）模式：不显示向导窗口，直接完成安装并可选拉起主程序。</summary>
    public bool AutoInstall => !string.IsNullOrWhiteSpace(InstallDir);

    /// <summary>
    /// Walks args once from left to right, matching ignores case, unknown arguments are skipped
    /// silently, and a later flag overrides an earlier one for the same setting. Options that take
    /// a value (--install-dir, --version, --ui-preview) consume the next argument only if one
    /// exists, so a trailing --install-dir with nothing after it is ignored. Values lose
    /// surrounding whitespace first and then surrounding double quotes.
    /// </summary>
    public static SetupCli Parse(string[] args)
    {
        var uninstall = false;
        var smoke = false;
        string? installDir = null;
        var forceSlim = false;
        var desktopShortcut = true;
        var startMenuShortcut = true;
        // Record whether a shortcut flag was seen at all; the result uses the parsed value only
        // when its flag was given.
        var desktopExplicit = false;
        var startMenuExplicit = false;
        var postInstall = false;
        string? version = null;
        var launch = false;
        string? uiPreview = null;

        for (var i = 0; i < args.Length; i++)
        {
            var arg = args[i];
            // Uninstall and smoke accept both the slash and the double-dash spelling; every other
            // option accepts only the double-dash form.
            if (string.Equals(arg, "/uninstall", StringComparison.OrdinalIgnoreCase)) uninstall = true;
            else if (string.Equals(arg, "--uninstall", StringComparison.OrdinalIgnoreCase)) uninstall = true;
            else if (string.Equals(arg, "--smoke", StringComparison.OrdinalIgnoreCase)) smoke = true;
            else if (string.Equals(arg, "/smoke", StringComparison.OrdinalIgnoreCase)) smoke = true;
            else if (string.Equals(arg, "--install-dir", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                installDir = args[++i].Trim().Trim('"');
            else if (string.Equals(arg, "--force-slim", StringComparison.OrdinalIgnoreCase)) forceSlim = true;
            else if (string.Equals(arg, "--post-install", StringComparison.OrdinalIgnoreCase)) postInstall = true;
            else if (string.Equals(arg, "--version", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                version = args[++i].Trim().Trim('"');
            else if (string.Equals(arg, "--launch", StringComparison.OrdinalIgnoreCase)) launch = true;
            else if (arg.StartsWith("--ui-preview=", StringComparison.OrdinalIgnoreCase))
                uiPreview = arg["--ui-preview=".Length..].Trim().Trim('"');
            else if (string.Equals(arg, "--ui-preview", StringComparison.OrdinalIgnoreCase) && i + 1 < args.Length)
                uiPreview = args[++i].Trim().Trim('"');
            else if (string.Equals(arg, "--desktop-shortcut", StringComparison.OrdinalIgnoreCase))
            {
                desktopShortcut = true;
                desktopExplicit = true;
            }
            else if (string.Equals(arg, "--no-desktop-shortcut", StringComparison.OrdinalIgnoreCase))
            {
                desktopShortcut = false;
                desktopExplicit = true;
            }
            else if (string.Equals(arg, "--start-menu-shortcut", StringComparison.OrdinalIgnoreCase))
            {
                startMenuShortcut = true;
                startMenuExplicit = true;
            }
            else if (string.Equals(arg, "--no-start-menu-shortcut", StringComparison.OrdinalIgnoreCase))
            {
                startMenuShortcut = false;
                startMenuExplicit = true;
            }
        }

        // A UI preview overrides install actions: clearing installDir turns AutoInstall off and
        // PostInstall is dropped, so --ui-preview=X --install-dir D:\y --post-install only renders
        // page X. Smoke and Uninstall are left as parsed.
        if (!string.IsNullOrWhiteSpace(uiPreview))
        {
            installDir = null;
            postInstall = false;
        }

        // Whitespace-only version or preview strings become null, so callers only need a null
        // check; InstallDir is passed through, and AutoInstall already treats blank as unset.
        return new SetupCli
        {
            Uninstall = uninstall,
            Smoke = smoke,
            InstallDir = installDir,
            ForceSlim = forceSlim,
            // 显式传 --no-* 时覆盖默认值；其它情况维持 true。
            DesktopShortcut = desktopExplicit ? desktopShortcut : true,
            StartMenuShortcut = startMenuExplicit ? startMenuShortcut : true,
            PostInstall = postInstall,
            Version = string.IsNullOrWhiteSpace(version) ? null : version,
            Launch = launch,
            UiPreviewPath = string.IsNullOrWhiteSpace(uiPreview) ? null : uiPreview
        };
    }
}

/// <summary>
/// Runs the install path without UI. Each stage is reported on stdout with a SMOKE prefix, failures
/// go to stderr as SMOKE_FAIL, and the outcome is Run's return value.
/// </summary>
internal static class SetupSmokeRunner
{
    /// <summary>
    /// Exit codes: 0 ok, 2 package not found, 3 mivarel.exe missing, 4 not enough disk, 5 data-root
    /// mismatch, 6 no usable data (two checks), 8 data install failed. Shortcut or uninstall-entry
    /// errors only print a warning.
    /// </summary>
    public static int Run(SetupCli cli)
    {
        // Without --install-dir the program goes to one fixed folder under the temp directory, so
        // repeated runs reuse it; a given folder is made absolute against the current directory.
        var installDir = string.IsNullOrWhiteSpace(cli.InstallDir)
            ? Path.Combine(Path.GetTempPath(), "mivarel88_setup_smoke_app")
            : Path.GetFullPath(cli.InstallDir);

        string zipPath;
        try
        {
            // The async locator is waited on synchronously; any exception it raises maps to exit
            // code 2 before anything is written to disk.
            var loc = ProgramPackageCdnLocator.LocateOrDownloadAsync().GetAwaiter().GetResult();
            zipPath = loc.ZipPath;
            Console.WriteLine($"SMOKE package source={loc.Source} version={loc.Version}");
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("SMOKE_FAIL locate package: " + ex.Message);
            return 2;
        }

        Console.WriteLine("SMOKE installDir=" + installDir);
        Console.WriteLine("SMOKE zip=" + zipPath);

        // Space is checked for both the program folder and the data root before the folder is
        // created. The message's CRLFs become " | " so the failure stays on one output line.
        var disk = DiskSpaceGate.EnsureEnoughSpace(installDir, SetupPaths.DefaultDataRoot);
        if (!disk.Ok)
        {
            Console.Error.WriteLine("SMOKE_FAIL disk: " + disk.Message.Replace("\r\n", " | "));
            return 4;
        }

        Directory.CreateDirectory(installDir);
        // Extraction is not inside a try, so its exceptions leave Run instead of becoming an exit
        // code.
        var ext = ProgramPackageExtractor.ExtractTo(zipPath, installDir);
        Console.WriteLine($"SMOKE program version={ext.Version} files={ext.FileCount}");

        // Shortcut creation and uninstall registration run only when at least one shortcut is
        // wanted; with both disabled, the uninstall entry is not registered either.
        if (cli.DesktopShortcut || cli.StartMenuShortcut)
        {
            try
            {
                ShortcutAndUninstall.CreateShortcuts(installDir, cli.DesktopShortcut, cli.StartMenuShortcut);
                ShortcutAndUninstall.RegisterUninstall(installDir, ext.Version);
                Console.WriteLine("SMOKE shortcuts/uninstall registered");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("SMOKE_WARN shortcuts: " + ex.Message);
            }
        }

        // Mirror explicit product layout: MIVAREL88\data (same as standalone Setup Prefer root).
        var dataRoot = SetupPaths.DefaultDataRoot;
        // forceReinstall makes every smoke run reinstall data. The result is printed now but only
        // judged at the exit-8 check, after the data-root comparison.
        var defaultLatestUrl = SlimBootInstaller.ResolveBootstrapLatestUrl();
        var installer = new SlimBootInstaller(dataRoot);
        var slim = installer.InstallAsync(defaultLatestUrl, forceReinstall: true).GetAwaiter().GetResult();
        Console.WriteLine(
            $"SMOKE slim success={slim.Success} skipped={slim.Skipped} ver={slim.ActiveVersion} msg={slim.Message} dataRoot={dataRoot}");

        // The exe check follows the data install, so a missing exe still lets the data step run
        // first.
        var exePath = Path.Combine(installDir, "mivarel.exe");
        if (!File.Exists(exePath))
        {
            Console.Error.WriteLine("SMOKE_FAIL mivarel.exe missing after extract");
            return 3;
        }

        var mainAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        // Asks the main program's resolver which data root it would pick for this install folder
        // and the real LocalApplicationData, so setup and main app can be compared.
        var mainNavRoot = AppLocalDataPathPresenter.ResolveNavDataRoot(installDir, mainAppData, File.Exists, null);
        Console.WriteLine($"SMOKE setupDataRoot={dataRoot}");
        Console.WriteLine($"SMOKE mainResolvedDataRoot={mainNavRoot}");

        // 未设置 MIVAREL88_SETUP_DATA_ROOT 时两侧必须一致。
        if (string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("MIVAREL88_SETUP_DATA_ROOT")))
        {
            if (!PathsEqual(dataRoot, mainNavRoot))
            {
                Console.Error.WriteLine($"SMOKE_FAIL data-root mismatch setup={dataRoot} main={mainNavRoot}");
                return 5;
            }
        }
        else
        {
            // Redirected data root; verify setup wrote usable data.
            if (!AppLocalDataPathPresenter.IsUsableNavDataRoot(dataRoot, File.Exists))
            {
                Console.Error.WriteLine($"SMOKE_FAIL slim wrote no usable data at {dataRoot}");
                return 6;
            }

            // When env is set, main may be anywhere; skip prefer-path equality but still require files.
            if (!PathsEqual(AppLocalDataPathPresenter.ResolveNavDataRoot(installDir, GuessLocalAppDataParentOfMivarel88Data(dataRoot) ?? mainAppData, File.Exists, null), dataRoot))
            {
                if (AppLocalDataPathPresenter.IsUsableNavDataRoot(dataRoot, File.Exists))
                {
                    Console.WriteLine("SMOKE_WARN skip prefer-path equality under override; files still required");
                }
            }
        }

        if (!slim.Success)
        {
            Console.Error.WriteLine($"SMOKE_FAIL slim failed: {slim.Message} dataRoot={dataRoot}");
            return 8;
        }

        // Even after a successful data install, the data root must pass HasUsableLocalData, or the
        // run exits with 6 again.
        if (!SlimBootInstaller.HasUsableLocalData(dataRoot))
        {
            Console.Error.WriteLine($"SMOKE_FAIL Prefer root NOT StartupFast Ready under {dataRoot}（见 WinUI净值包安装启动必在硬规则_20261122）");
            return 6;
        }

        // The active version only decorates the success line; a missing or unreadable active.json
        // prints an empty value instead of failing.
        var activeVersion = TryReadActiveVersion(Path.Combine(dataRoot, "active.json"));
        Console.WriteLine($"SMOKE_OK mivarel.exe present PreferReady active={activeVersion} dataRoot={dataRoot}");
        return 0;
    }

    /// <summary>
    /// Returns the folder above MIVAREL88\data only when the path ends in exactly those two names (any
    /// case), e.g. D:\x\MIVAREL88\data gives D:\x. Anything else, or a bad path, gives null.
    /// </summary>
    private static string? GuessLocalAppDataParentOfMivarel88Data(string dataRoot)
    {
        try
        {
            var full = Path.GetFullPath(dataRoot);
            var leaf = new DirectoryInfo(full);
            if (!string.Equals(leaf.Name, SetupPaths.DefaultDataFolderName, StringComparison.OrdinalIgnoreCase))
                return null;
            var product = leaf.Parent;
            if (product is null || !string.Equals(product.Name, SetupPaths.ProductFolderName, StringComparison.OrdinalIgnoreCase))
                return null;
            return product.Parent?.FullName;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Expects a JSON object with a string active_version. Unreadable files, bad JSON, a missing
    /// key, a non-object root or a non-string value all end as null through the catch.
    /// </summary>
    private static string? TryReadActiveVersion(string activePath)
    {
        try
        {
            using var doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(activePath));
            return doc.RootElement.TryGetProperty("active_version", out var av) ? av.GetString() : null;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Compares absolute paths with trailing separators removed and case ignored, so C:\a\data\
    /// equals c:\A\DATA; a path GetFullPath rejects makes the result false.
    /// </summary>
    private static bool PathsEqual(string a, string b)
    {
        try
        {
            var na = Path.GetFullPath(a).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var nb = Path.GetFullPath(b).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(na, nb, StringComparison.OrdinalIgnoreCase);
        }
        catch { return false; }
    }
}

internal static class SetupLog
{
    private static readonly object Gate = new();

    /// <summary>
    /// Only reports where Write appends; reading it does not create the logs folder.
    /// </summary>
    public static string LogFilePath
    {
        get
        {
            var dir = Path.Combine(SetupPaths.LocalMivarel88Root, "logs");
            return Path.Combine(dir, "setup.log");
        }
    }

    public static void Info(string message) => Write("INFO ", message, null);
    public static void Warn(string message, Exception? ex = null) => Write("WARN ", message, ex);
    public static void Error(string message, Exception ex) => Write("ERROR", message, ex);

    /// <summary>
    /// The folder is created on every call and the line is built outside the lock; only the append
    /// is serialized, which keeps lines from interleaving between threads of this process. An
    /// exception's ToString output follows on the next lines.
    /// </summary>
    private static void Write(string level, string message, Exception? ex)
    {
        try
        {
            var dir = Path.Combine(SetupPaths.LocalMivarel88Root, "logs");
            Directory.CreateDirectory(dir);
            var line = $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {level} {message}";
            if (ex is not null) line += Environment.NewLine + ex;
            line += Environment.NewLine;
            lock (Gate)
            {
                File.AppendAllText(Path.Combine(dir, "setup.log"), line);
            }
        }
        catch
        {
            // 日志失败不影响安装主流程。
        }
    }
}

/// <summary>程序包 CDN/本地源校验（与 WinUI/KitInstaller 对齐）。</summary>
public static class SetupPackageSourceGate
{
    public const string AllowLocalEnvName = "MIVAREL88_WINUI_SETUP_ALLOW_LOCAL";
    public const string AllowDirectHttpEnvName = "MIVAREL88_SETUP_ALLOW_DIRECT_HTTP";
    public const int DirectDownloadPort = 8812;
    public const string DirectDownloadPathPrefix = "/download/";

    /// <summary>
    /// Each check below only forwards to the shared download gate, so its rules live there.
    /// </summary>
    public static bool IsLocalSourcesAllowed() => PackageDownloadSourceGate.IsLocalSourcesAllowed();

    public static bool IsDirectHttpAllowed() => PackageDownloadSourceGate.IsDirectHttpAllowed();

    public static bool IsHostAllowed(string host) => PackageDownloadSourceGate.IsHttpsHostAllowed(host);

    public static bool IsDirectDownloadOriginUri(Uri uri) =>
        PackageDownloadSourceGate.IsDirectDownloadOriginUri(uri);

    /// <summary>首装/升级下载前统一验证包地址。</summary>
    public static Uri EnsureTrustedPackageUri(string url, string fieldName = "url") =>
        PackageDownloadSourceGate.EnsureTrustedSetupPackageUri(url, fieldName);

    /// <summary>校验客户端下发的 zip 文件名（无路径穿越、仅 .zip）。</summary>
    public static string NormalizeZipFileName(string? zipName, string version)
    {
        // The version is normalized first, so a bad version throws even when zipName is valid. A
        // null name yields winui_full_ plus the normalized version plus .zip, while an empty or
        // blank name throws.
        var v = InstallPathSecurity.NormalizeVersion(version, "app_version");
        if (zipName is null)
            return $"winui_full_{v}.zip";

        var trimmed = zipName.Trim();
        // Rejects slashes, backslashes, colons, any "..", and any name that GetFileName would
        // shorten. For example a/b.zip and x..y.zip throw, while pkg.ZIP passes because the
        // extension test ignores case; only surrounding whitespace is removed from the returned
        // name.
        if (string.IsNullOrWhiteSpace(trimmed)
            || trimmed.IndexOf('/') >= 0 || trimmed.IndexOf('\\') >= 0 || trimmed.IndexOf(':') >= 0
            || trimmed.Contains("..", StringComparison.Ordinal)
            || !string.Equals(trimmed, Path.GetFileName(trimmed), StringComparison.Ordinal))
        {
            throw new InvalidDataException("zip_name 非法。value=" + zipName);
        }

        if (!trimmed.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
            throw new InvalidDataException("zip_name 必须以 .zip 结尾。value=" + trimmed);

        return trimmed;
    }

    /// <summary>latest 与 zip_meta 均须提供一致的 zip_sha256；缺失或冲突时拒绝安装。</summary>
    public static string RequireConsistentSha(string? latestSha, string? metaSha)
    {
        // Null and whitespace count as missing. latest is required, and meta may be absent but
        // must match latest ignoring case when present. For example latest "AB" with meta "ab"
        // returns "AB", latest blank with meta "ab" throws, and latest "AB" with no meta returns
        // "AB".
        var latest = (latestSha ?? "").Trim();
        var meta = (metaSha ?? "").Trim();
        if (latest.Length == 0 && meta.Length == 0)
            throw new InvalidDataException("latest/meta 均缺少 zip_sha256，拒绝安装。");
        if (latest.Length == 0)
            throw new InvalidDataException("latest.json 缺少 zip_sha256，拒绝仅凭本地 meta 背书的缓存。");
        if (meta.Length > 0 && !string.Equals(latest, meta, StringComparison.OrdinalIgnoreCase))
            throw new InvalidDataException("latest SHA 与 meta SHA 不一致。latest=" + latest + " meta=" + meta);
        return latest;
    }
}
