using System.Net.Http;
using System.Text.Json;

namespace Mivarel.WinUiSetup;

/// <summary>
/// 定位程序整包：允许本地源时优先取安装器旁的 winui_full_&lt;ver&gt;.zip；否则按 latest.json 下载 zip 与 zip_meta，
/// 每个地址都过 <see cref="SetupPackageSourceGate.EnsureTrustedPackageUri"/>，并在 zip 旁写 <c>.meta.json</c> 供安装事务复核 SHA。
/// 任何失败都抛异常。
/// </summary>
internal static class ProgramPackageCdnLocator
{
    public const string LatestUrlEnvName = "MIVAREL88_SETUP_LATEST_URL";
    public const string DefaultLatestUrl = "https://cdn.fundpkg.example/winui/latest.json";

    internal static readonly HttpClient Http = new() { Timeout = TimeSpan.FromMinutes(30) };

    public sealed record Result(string ZipPath, string Source, string Version);

    /// <summary>环境变量（非空白）优先，否则为默认 HTTPS 地址。</summary>
    public static string ResolveLatestUrl()
    {
        var custom = Environment.GetEnvironmentVariable(LatestUrlEnvName);
        return string.IsNullOrWhiteSpace(custom) ? DefaultLatestUrl : custom.Trim();
    }

    public static async Task<Result> LocateOrDownloadAsync(
        string? latestUrl = null,
        string? downloadDir = null,
        IProgress<double>? progress = null,
        CancellationToken cancellationToken = default)
    {
        if (SetupPackageSourceGate.IsLocalSourcesAllowed())
        {
            var local = ProgramPackageExtractor.FindFullZip(AppContext.BaseDirectory);
            if (local is not null)
            {
                ProgramPackageExtractor.EnsureShaMatchesMetaIfPresent(local);
                return new Result(local, "local", ProgramPackageExtractor.InferVersionFromZipFileName(local));
            }
        }

        var latestUri = SetupPackageSourceGate.EnsureTrustedPackageUri(latestUrl ?? ResolveLatestUrl(), "latest_url");
        using var latest = JsonDocument.Parse(await GetStringAsync(latestUri, cancellationToken).ConfigureAwait(false));
        var root = latest.RootElement;
        var version = InstallPathSecurity.NormalizeVersion(ReadString(root, "app_version") ?? string.Empty, "app_version");
        var zipName = SetupPackageSourceGate.NormalizeZipFileName(ReadString(root, "zip_name"), version);
        var zipUri = SetupPackageSourceGate.EnsureTrustedPackageUri(
            ReadString(root, "url") ?? new Uri(latestUri, zipName).AbsoluteUri, "url");

        string? metaSha = null;
        var metaUrl = ReadString(root, "meta_url");
        if (!string.IsNullOrWhiteSpace(metaUrl))
        {
            var metaUri = SetupPackageSourceGate.EnsureTrustedPackageUri(metaUrl!, "meta_url");
            using var meta = JsonDocument.Parse(await GetStringAsync(metaUri, cancellationToken).ConfigureAwait(false));
            metaSha = ReadString(meta.RootElement, "zip_sha256");
        }

        var sha = SetupPackageSourceGate.RequireConsistentSha(ReadString(root, "zip_sha256"), metaSha);

        var dir = downloadDir ?? Path.Combine(Path.GetTempPath(), "mivarel88_setup_download");
        Directory.CreateDirectory(dir);
        var zipPath = Path.Combine(dir, zipName);
        var metaPath = Path.Combine(dir, Path.GetFileNameWithoutExtension(zipName) + ".meta.json");
        await DownloadFileAsync(zipUri, zipPath, progress, cancellationToken).ConfigureAwait(false);
        File.WriteAllText(metaPath, JsonSerializer.Serialize(new Dictionary<string, string> { ["zip_sha256"] = sha }));
        try
        {
            ProgramPackageExtractor.EnsureShaMatchesMetaIfPresent(zipPath);
        }
        catch
        {
            // A package that fails its checksum is not left behind for a later run to pick up.
            File.Delete(zipPath);
            File.Delete(metaPath);
            throw;
        }

        SetupLog.Info($"程序包已下载：{zipUri} -> {zipPath}");
        return new Result(zipPath, "cdn", version);
    }

    internal static async Task<string> GetStringAsync(Uri uri, CancellationToken cancellationToken)
    {
        using var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
    }

    /// <summary>先写 <c>.part</c>，完整下载后再改名；progress 为 0–1（无 Content-Length 时不报）。</summary>
    internal static async Task DownloadFileAsync(Uri uri, string path, IProgress<double>? progress, CancellationToken cancellationToken)
    {
        var part = path + ".part";
        using (var response = await Http.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
            response.EnsureSuccessStatusCode();
            var total = response.Content.Headers.ContentLength;
            using var source = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            using var target = File.Create(part);
            var buffer = new byte[81920];
            long done = 0;
            int read;
            while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) > 0)
            {
                await target.WriteAsync(buffer, 0, read, cancellationToken).ConfigureAwait(false);
                done += read;
                if (total is > 0)
                    progress?.Report((double)done / total.Value);
            }
        }

        File.Move(part, path, overwrite: true);
    }

    internal static string? ReadString(JsonElement root, string name) =>
        root.TryGetProperty(name, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
}
