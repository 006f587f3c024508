/*
 * Validates and normalizes an overridable node base URL against a host allowlist. IsAllowed and
 * SanitizeOrClear share TryValidate, which requires an absolute http or https URL with no user
 * info whose host matches the built-in list or a host from the optional ExtraAllowedHostsProvider.
 * Blank input counts as clearing the override, and SanitizeOrClear reduces a valid URL to scheme,
 * host and port.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 终端 NodeBaseUrl 主机/协议白名单与空值语义。
/// </summary>
public static class AppNodeBaseUrlAllowlistPresenter
{
    /// <summary>
    /// 白名单（其余 Host 一律回退为空字符串）：
    ///   - hq.fundgateway.example：生产后端入口。
    ///   - localhost / 127.0.0.1：本机自测。
    /// </summary>
    public static readonly string[] AllowedHosts =
    {
        "hq.fundgateway.example",
        "localhost",
        "127.0.0.1"
    };

    /// <summary>
    /// 额外白名单主机的提供者（可为 null；抛错时视为不在白名单）。
    /// </summary>
    public static Func<IEnumerable<string>>? ExtraAllowedHostsProvider { get; set; }

    /// <summary>
    /// 规范化 + 钳制。空白或不合法回退到空串，合法绝对 URL 仅保留 scheme://host:port（path 与 query 丢弃）。
    /// </summary>
    public static string SanitizeOrClear(string? candidate)
    {
        if (string.IsNullOrWhiteSpace(candidate))
        {
            return string.Empty;
        }

        if (!TryValidate(candidate, out var uri) || uri is null)
        {
            return string.Empty;
        }

        return new UriBuilder(uri)
        {
            Path = "/",
            Query = string.Empty,
            Fragment = string.Empty,
            UserName = string.Empty,
            Password = string.Empty
        }.Uri.GetLeftPart(UriPartial.Authority).TrimEnd('/');
    }

    /// <summary>
    /// 是否落在白名单内：
    ///   - 空串视为合法（等价于移除本地覆盖）
    ///   - 非空串走 TryValidate：scheme 仅 http/https，Host 必须出现在 AllowedHosts 或额外白名单
    /// </summary>
    public static bool IsAllowed(string? candidate)
    {
        if (string.IsNullOrWhiteSpace(candidate))
        {
            return true;
        }

        return TryValidate(candidate, out _);
    }

    private static bool TryValidate(string candidate, out Uri? uri)
    {
        uri = null;
        // The candidate is trimmed before it must parse as an absolute URI.
        if (!Uri.TryCreate(candidate.Trim(), UriKind.Absolute, out var parsed) || parsed is null)
        {
            return false;
        }

        if (parsed.Scheme != Uri.UriSchemeHttp && parsed.Scheme != Uri.UriSchemeHttps)
        {
            return false;
        }

        if (!string.IsNullOrEmpty(parsed.UserInfo))
        {
            return false;
        }

        // IdnHost gives the ASCII (punycode) form of an internationalized host, so that form is
        // what must appear in the allowlists.
        var host = parsed.IdnHost;
        if (string.IsNullOrWhiteSpace(host))
        {
            return false;
        }

        // Matching is exact apart from case, so subdomains of an allowed host do not pass.
        foreach (var allowed in AllowedHosts)
        {
            if (string.Equals(host, allowed, StringComparison.OrdinalIgnoreCase))
            {
                uri = parsed;
                return true;
            }
        }

        if (IsHostInExtraAllowed(host))
        {
            uri = parsed;
            return true;
        }

        return false;
    }

    private static bool IsHostInExtraAllowed(string host)
    {
        IEnumerable<string>? provider;
        try
        {
            // The provider is invoked again on every validation; a provider that throws means no
            // extra hosts rather than a failure.
            provider = ExtraAllowedHostsProvider?.Invoke();
        }
        catch
        {
            return false;
        }

        if (provider is null)
        {
            return false;
        }

        // Blank entries are skipped and the others are trimmed before comparison.
        foreach (var extra in provider)
        {
            if (string.IsNullOrWhiteSpace(extra))
            {
                continue;
            }

            var trimmed = extra.Trim();
            if (string.Equals(host, trimmed, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }
}
