namespace Mivarel.Application.Ui;

/// <summary>
/// 应用层静态文案查找入口。UI 宿主实现 <see cref="IUiMessageLocalizer"/> 后调用
/// <see cref="Configure"/> 一次性注入；调用点使用 <c>UiMessages.Get("key", "fallback")</c>。
///
/// 注入采用可空 fallback 设计：未注入时（xunit / 无 UI 宿主进程）Get 直接返回 fallback。
/// </summary>
public static class UiMessages
{
    private static IUiMessageLocalizer? _localizer;

    public static void Configure(IUiMessageLocalizer localizer)
    {
        // Calling again replaces the earlier localizer. A null argument throws instead of clearing
        // it.
        _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
    }

    public static string Get(string key, string fallback)
    {
        // A blank key skips the localizer entirely.
        if (string.IsNullOrWhiteSpace(key))
        {
            return fallback;
        }

        // With no localizer configured, or when it returns null, the caller's fallback is used.
        return _localizer?.Get(key, fallback) ?? fallback;
    }
}
