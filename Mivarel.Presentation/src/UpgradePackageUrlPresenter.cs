/*
 * Rewrites upgrade package links for the client. Links whose host is HqHost are moved onto the
 * node base's scheme, host and port. Relative links are resolved against the node base. Absolute
 * links on other hosts come back trimmed but otherwise unchanged.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// 升级包 URL 呈现层规则：指向 HTTP 升级节点主机的完整包链接改写为客户端 AppNodeBase。
/// </summary>
public static class UpgradePackageUrlPresenter
{
    public const string HqHost = "hq.quotes.example";

    /// <summary>将 manifest 中的绝对包 URL 转为与当前 AppNodeBase 匹配的绝对地址。</summary>
    public static string RewriteToAppNodeBase(string? packageUrl, Uri appNodeBaseUri)
    {
        ArgumentNullException.ThrowIfNull(appNodeBaseUri);
        // Blank input is returned as it came in, and null becomes an empty string.
        if (string.IsNullOrWhiteSpace(packageUrl))
            return packageUrl ?? string.Empty;

        var trimmed = packageUrl.Trim();
        // A value that is not an absolute URI is resolved against the node base, so 'pkg/app.zip'
        // becomes a path under that base.
        if (!Uri.TryCreate(trimmed, UriKind.Absolute, out var packageUri))
            return new Uri(appNodeBaseUri, trimmed).AbsoluteUri;

        if (!IsRewritableHqHost(packageUri.Host))
            return trimmed;

        // Only the scheme, host and port are replaced; the path, query and fragment of the package
        // link are kept.
        var builder = new UriBuilder(packageUri)
        {
            Scheme = appNodeBaseUri.Scheme,
            Host = appNodeBaseUri.Host,
            Port = appNodeBaseUri.Port
        };
        return builder.Uri.AbsoluteUri;
    }

    /// <summary>
    /// The host comparison ignores letter case and surrounding whitespace.
    /// </summary>
    public static bool IsRewritableHqHost(string? host)
        => !string.IsNullOrWhiteSpace(host)
           && string.Equals(host.Trim(), HqHost, StringComparison.OrdinalIgnoreCase);
}
