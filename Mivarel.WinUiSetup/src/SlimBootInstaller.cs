using System.IO.Compression;
using System.Text.Json;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 基础数据引导包（slim boot）：按数据 latest.json 下载 base 包，校验 SHA256 后经临时目录解到
/// <c>&lt;dataRoot&gt;\versions\&lt;v&gt;\</c>，再写 <c>active.json</c>。从不抛异常，失败记在结果里。
/// </summary>
internal sealed class SlimBootInstaller
{
    /// <summary>与主程序相同的数据 latest.json 地址设置。</summary>
    public const string LatestUrlEnvName = "MIVAREL88_NAV_LATEST_URL";
    public const string DefaultLatestUrl = "https://cdn.fundpkg.example/nav/latest.json";

    private readonly string _dataRoot;

    public SlimBootInstaller(string dataRoot)
    {
        _dataRoot = Path.GetFullPath(dataRoot);
    }

    public sealed record Result(bool Success, bool Skipped, string? ActiveVersion, string Message);

    public static string ResolveBootstrapLatestUrl()
    {
        var custom = Environment.GetEnvironmentVariable(LatestUrlEnvName);
        return string.IsNullOrWhiteSpace(custom) ? DefaultLatestUrl : custom.Trim();
    }

    /// <summary>本机数据已可用且未要求重装时跳过（Skipped）。</summary>
    public async Task<Result> InstallAsync(
        string latestUrl,
        bool forceReinstall = false,
        IProgress<double>? progress = null,
        CancellationToken cancellationToken = default)
    {
        string? staging = null;
        try
        {
            if (!forceReinstall && HasUsableLocalData(_dataRoot))
            {
                return new Result(true, true, TryReadActiveVersion(_dataRoot), "本机基础数据已就绪。");
            }

            var latestUri = SetupPackageSourceGate.EnsureTrustedPackageUri(latestUrl, "nav_latest_url");
            using var latest = JsonDocument.Parse(
                await ProgramPackageCdnLocator.GetStringAsync(latestUri, cancellationToken).ConfigureAwait(false));
            var root = latest.RootElement;
            var version = InstallPathSecurity.NormalizeVersion(
                ProgramPackageCdnLocator.ReadString(root, "active_version")
                    ?? ProgramPackageCdnLocator.ReadString(root, "to_version") ?? string.Empty,
                "active_version");
            var zipUri = SetupPackageSourceGate.EnsureTrustedPackageUri(
                ProgramPackageCdnLocator.ReadString(root, "package_zip_url")
                    ?? new Uri(latestUri, InstallPathSecurity.NormalizeRelativePath(
                        ProgramPackageCdnLocator.ReadString(root, "relative_zip_path") ?? string.Empty, "relative_zip_path")).AbsoluteUri,
                "package_zip_url");
            var sha = (ProgramPackageCdnLocator.ReadString(root, "package_zip_sha256") ?? string.Empty).Trim();
            if (sha.Length == 0)
            {
                throw new InvalidDataException("数据 latest.json 缺少 package_zip_sha256，拒绝安装。");
            }

            var versionsDir = Path.Combine(_dataRoot, "versions");
            Directory.CreateDirectory(versionsDir);
            staging = Path.Combine(versionsDir, ".staging-" + Guid.NewGuid().ToString("N"));
            var zipPath = staging + ".zip";
            await ProgramPackageCdnLocator.DownloadFileAsync(zipUri, zipPath, progress, cancellationToken).ConfigureAwait(false);
            var actual = ProgramPackageExtractor.Sha256File(zipPath);
            if (!string.Equals(actual, sha, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"基础数据包 SHA256 不匹配。期望 {sha}，实际 {actual}。");
            }

            using (var archive = ZipFile.OpenRead(zipPath))
            {
                foreach (var entry in archive.Entries)
                {
                    // Directory entries have an empty name; every file path is kept under the staging folder.
                    if (entry.Name.Length == 0)
                        continue;
                    var target = InstallPathSecurity.ResolveUnderRoot(staging, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target)!);
                    entry.ExtractToFile(target, overwrite: true);
                }
            }

            if (!File.Exists(Path.Combine(staging, "board.latest.bin")))
            {
                throw new InvalidDataException("基础数据包缺少 board.latest.bin。");
            }

            var versionRoot = Path.Combine(versionsDir, version);
            if (Directory.Exists(versionRoot))
            {
                Directory.Delete(versionRoot, recursive: true);
            }

            Directory.Move(staging, versionRoot);
            var activePath = Path.Combine(_dataRoot, "active.json");
            File.WriteAllText(activePath + ".tmp", JsonSerializer.Serialize(new Dictionary<string, string> { ["active_version"] = version }));
            File.Move(activePath + ".tmp", activePath, overwrite: true);
            SetupLog.Info($"基础数据已安装：version={version} dataRoot={_dataRoot}");
            return new Result(true, false, version, "基础数据已安装。");
        }
        catch (Exception ex)
        {
            SetupLog.Warn("基础数据安装失败。dataRoot=" + _dataRoot, ex);
            return new Result(false, false, null, ex is OperationCanceledException ? "已取消。" : ex.Message);
        }
        finally
        {
            if (staging is not null)
            {
                TryDelete(staging);
            }
        }
    }

    /// <summary>
    /// 主程序 StartupFast Ready 的判定：active.json 给出 active_version，且该版本目录下有 board.latest.bin。
    /// </summary>
    public static bool HasUsableLocalData(string dataRoot)
    {
        try
        {
            var version = TryReadActiveVersion(dataRoot);
            return !string.IsNullOrWhiteSpace(version)
                && File.Exists(Path.Combine(
                    Path.GetFullPath(dataRoot), "versions", InstallPathSecurity.NormalizeVersion(version!), "board.latest.bin"));
        }
        catch
        {
            return false;
        }
    }

    private static string? TryReadActiveVersion(string dataRoot)
    {
        try
        {
            using var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataRoot, "active.json")));
            return ProgramPackageCdnLocator.ReadString(doc.RootElement, "active_version");
        }
        catch
        {
            return null;
        }
    }

    private static void TryDelete(string staging)
    {
        try
        {
            if (File.Exists(staging + ".zip"))
                File.Delete(staging + ".zip");
            if (Directory.Exists(staging))
                Directory.Delete(staging, recursive: true);
        }
        catch (Exception ex)
        {
            SetupLog.Warn("清理数据包临时文件失败。path=" + staging, ex);
        }
    }
}
