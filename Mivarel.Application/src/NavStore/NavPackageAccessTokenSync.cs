namespace Mivarel.Application.NavStore;

/// <summary>
/// 从认证会话载荷同步到可写的 NAV 下载令牌提供方（应用层策略，不依赖具体 IdentityToken 类型）。
/// </summary>
public static class NavPackageAccessTokenSync
{
    /// <summary>
    /// 已登录且 <paramref name="accessToken"/> 非空时写入；否则清空，避免匿名下载携带过期令牌。
    /// </summary>
    public static void Apply(IWritableNavPackageAccessTokenProvider provider, bool isLoggedIn, string? accessToken)
    {
        ArgumentNullException.ThrowIfNull(provider);

        // A blank token counts as logged out, so the provider is cleared rather than given an
        // unusable value.
        if (!isLoggedIn || string.IsNullOrWhiteSpace(accessToken))
        {
            provider.Clear();
            return;
        }

        provider.SetToken(accessToken);
    }
}
