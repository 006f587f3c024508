/*
 * Resolves the backend base URI in order of precedence: a configured string accepted by
 * AbsoluteUriPresenter.TryCreate, then http on backendIp and port, then defaultAbsolute.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 后端 API 根 URL 解析：配置串优先；否则 backendIp + port；最后代码默认。
/// </summary>
public static class BackendApiBaseUriPresenter
{
    public static Uri Resolve(string? configuredBase, string? backendIp,
        int port, string defaultAbsolute)
    {
        if (AbsoluteUriPresenter.TryCreate(configuredBase, out var fromConfig))
        {
            return fromConfig!;
        }

        if (!string.IsNullOrWhiteSpace(backendIp)
            && AbsoluteUriPresenter.TryCreate($"http://{backendIp}:{port}",
                out var fromEnv))
        {
            return fromEnv!;
        }

        // An invalid defaultAbsolute makes the Uri constructor throw.
        return new Uri(defaultAbsolute);
    }
}
