/*
 * Decides whether a download URL for the setup package or a client upgrade may be used, returning
 * the parsed URI or throwing InvalidDataException with the field name and value. Both entry points
 * parse the string first and then try the allowed origins in a fixed order. Setup tries local file
 * URIs first, and upgrade tries the app node's own upgrade path first. Both then try plain-HTTP
 * direct download on port 8812, and finally HTTPS on a fixed host allowlist. The file and
 * direct-HTTP routes are gated by environment variables that are read on every call rather than
 * cached.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Mivarel.Application.Security;

/// <summary>
/// Setup 安装包与 WinUI 客户端升级下载的来源门禁。
/// 生产只接受 HTTPS allowlist host；明文 HTTP（含 8812）仅运维显式放行。
/// </summary>
public static class PackageDownloadSourceGate
{
    public const string AllowLocalEnvName = "ZENDAVIK_WINUI_SETUP_ALLOW_LOCAL";
    public const string AllowDirectHttpEnvName = "ZENDAVIK_SETUP_ALLOW_DIRECT_HTTP";

    /// <summary>直连包站对外端口（仅 http:// 明文）。</summary>
    public const int DirectDownloadPort = 8812;

    /// <summary>直连包下载路径前缀。</summary>
    public const string DirectDownloadPathPrefix = "/download/";

    public const string UpgradePackagePathPrefix = "/updateclient/";

    /// <summary>
    /// Host matching is exact and case-insensitive, so a subdomain of a listed host is not
    /// accepted.
    /// </summary>
    private static readonly HashSet<string> AllowedHttpsHosts = new(StringComparer.OrdinalIgnoreCase)
    {
        "img.pkgnode.example",
        "cdn.fundpkg.example",
        "www.fundpkg.example",
    };

    /// <summary>
    /// The regex only checks the shape of four dotted digit groups; the range of each group is
    /// checked afterwards by IPAddress.TryParse.
    /// </summary>
    private static readonly Regex Ipv4HostRegex = new(
        @"^(?:\d{1,3}\.){3}\d{1,3}$",
        RegexOptions.CultureInvariant | RegexOptions.Compiled);

    public static bool IsLocalSourcesAllowed()
    {
        var raw = Environment.GetEnvironmentVariable(AllowLocalEnvName);
        // Only "1" or a case-insensitive "true" enables the flag; unset, "yes" or "0" leave it
        // off.
        return string.Equals(raw, "1", StringComparison.Ordinal)
            || string.Equals(raw, "true", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsDirectHttpAllowed()
    {
        var raw = Environment.GetEnvironmentVariable(AllowDirectHttpEnvName);
        return string.Equals(raw, "1", StringComparison.Ordinal)
            || string.Equals(raw, "true", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsHttpsHostAllowed(string? host)
    {
        if (string.IsNullOrWhiteSpace(host))
        {
            return false;
        }

        return AllowedHttpsHosts.Contains(host.Trim());
    }

    /// <summary>
    /// 明文 HTTP 8812 且为 IPv4 主机、路径以 /download/ 起始。
    /// 仅用于宽松识别；是否实际放行另看 <see cref="IsDirectHttpAllowed"/>。
    /// </summary>
    public static bool MatchesDirectDownloadOriginShape(Uri uri)
    {
        ArgumentNullException.ThrowIfNull(uri);
        if (!string.Equals(uri.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Uri.Port reports the scheme default when none is written, so an http URL with no
        // explicit port reports 80 and fails here.
        if (uri.Port != DirectDownloadPort)
        {
            return false;
        }

        var host = uri.Host?.Trim() ?? string.Empty;
        if (!Ipv4HostRegex.IsMatch(host) || !IPAddress.TryParse(host, out var ip)
            || ip.AddressFamily != AddressFamily.InterNetwork)
        {
            return false;
        }

        return (uri.AbsolutePath ?? string.Empty).StartsWith(DirectDownloadPathPrefix, StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsDirectDownloadOriginUri(Uri uri)
        => IsDirectHttpAllowed() && MatchesDirectDownloadOriginShape(uri);

    /// <summary>
    /// 安装包直连前的最终闸门。
    /// 允许：file:// pointer（本地调试）、http://8812/download/（需运维放行）、HTTPS allowlist host。
    /// </summary>
    public static Uri EnsureTrustedSetupPackageUri(string url, string fieldName = "url")
    {
        var uri = ParseAbsoluteUri(url, fieldName);

        // A Windows path such as C:\pkg\setup.exe parses as an absolute file URI and is handled
        // here instead of being rejected as non-HTTPS.
        if (IsFileUri(uri))
        {
            if (!IsLocalSourcesAllowed())
            {
                throw new InvalidDataException(
                    $"{fieldName} 拒绝 file:// pointer（生产需 {AllowLocalEnvName}=1）。value={url}");
            }

            return uri;
        }

        if (MatchesDirectDownloadOriginShape(uri))
        {
            if (!IsDirectHttpAllowed())
            {
                throw new InvalidDataException(
                    $"{fieldName} 拒绝明文 HTTP 8812 直连（需 {AllowDirectHttpEnvName}=1；默认走 HTTPS）。value={url}");
            }

            return uri;
        }

        EnsureHttpsAllowlisted(uri, fieldName, url);
        return uri;
    }

    /// <summary>
    /// 客户端升级 packageUrl：
    /// 账户节点（<paramref name="appNodeBaseUri"/> 同 scheme+host+port，路径 /updateclient/）直接放行；
    /// 包站直连需放行 8812 开关；其余必须 HTTPS allowlist。
    /// </summary>
    public static Uri EnsureTrustedUpgradeDownloadUri(
        string url,
        Uri appNodeBaseUri,
        string fieldName = "upgrade_url")
    {
        ArgumentNullException.ThrowIfNull(appNodeBaseUri);
        var uri = ParseAbsoluteUri(url, fieldName);

        // The app node match comes first and has no scheme or allowlist check of its own. It
        // accepts whatever scheme, host and port appNodeBaseUri has, as long as the path starts
        // with /updateclient/.
        if (IsAppNodeUpgradeOrigin(uri, appNodeBaseUri))
        {
            return uri;
        }

        if (MatchesDirectDownloadOriginShape(uri))
        {
            if (!IsDirectHttpAllowed())
            {
                throw new InvalidDataException(
                    $"{fieldName} 拒绝明文 HTTP 8812 直连（需 {AllowDirectHttpEnvName}=1；默认走 HTTPS）。value={url}");
            }

            return uri;
        }

        EnsureHttpsAllowlisted(uri, fieldName, url);
        return uri;
    }

    public static bool IsAppNodeUpgradeOrigin(Uri uri, Uri appNodeBaseUri)
    {
        ArgumentNullException.ThrowIfNull(uri);
        ArgumentNullException.ThrowIfNull(appNodeBaseUri);

        if (!string.Equals(uri.Scheme, appNodeBaseUri.Scheme, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (!string.Equals(uri.Host, appNodeBaseUri.Host, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // An explicit default port compares equal to an omitted one, since Uri.Port fills in the
        // scheme default.
        if (uri.Port != appNodeBaseUri.Port)
        {
            return false;
        }

        return (uri.AbsolutePath ?? string.Empty).StartsWith(
            UpgradePackagePathPrefix,
            StringComparison.OrdinalIgnoreCase);
    }

    private static void EnsureHttpsAllowlisted(Uri uri, string fieldName, string original)
    {
        // The scheme is checked before the host, so plain HTTP gets the non-HTTPS message even
        // when its host is listed.
        if (!string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidDataException(
                $"{fieldName} 拒绝非 HTTPS（含未放行的 HTTP）。value={original}");
        }

        if (!IsHttpsHostAllowed(uri.Host))
        {
            throw new InvalidDataException(
                $"{fieldName} host 不在 allowlist。host={uri.Host}");
        }
    }

    private static Uri ParseAbsoluteUri(string url, string fieldName)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            throw new InvalidDataException($"{fieldName} 为空。");
        }

        // The input is trimmed before parsing, but error messages carry the untrimmed input.
        // Relative paths fail here rather than being resolved.
        if (!Uri.TryCreate(url.Trim(), UriKind.Absolute, out var uri))
        {
            throw new InvalidDataException($"{fieldName} 不是绝对 URI。value={url}");
        }

        return uri;
    }

    private static bool IsFileUri(Uri uri)
        => uri.IsFile || string.Equals(uri.Scheme, "file", StringComparison.OrdinalIgnoreCase);
}
