/*
 * Builds the status text shown while main-window surfaces are prewarmed. Each member passes a
 * message key and a Chinese fallback template to UiMessages.Get. The Format methods then fill that
 * template's placeholders with string.Format under the invariant culture, so counts and
 * millisecond timings format the same whatever the user's locale. The two
 * OverlayPrelayoutIneffective properties carry one sentence split in two parts.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Identity layout / title-bar overlay soft-fail copy for surface prewarm.</summary>
public static class MainWindowSurfacePrewarmCopyPresenter
{
    /// <summary>
    /// A's fallback ends in a comma and B's continues the same sentence, so they read correctly
    /// only when shown A first, then B.
    /// </summary>
    public static string OverlayPrelayoutIneffectiveA =>
        UiMessages.Get(
            "MainWindowSurfacePrewarmOverlayPrelayoutIneffectiveA",
            "— 祖先 MainBoardHost 登录相被 Collapsed（StartupLayer.cs CollapsedDuringLoginNames），");

    public static string OverlayPrelayoutIneffectiveB =>
        UiMessages.Get(
            "MainWindowSurfacePrewarmOverlayPrelayoutIneffectiveB",
            "本次预布局空转；容器 realize 被推迟到首屏 Maximize。修法需产品裁决，本轮只告警。");

    /// <summary>
    /// message is inserted as an argument, not parsed as a format, so braces inside it do not break
    /// string.Format.
    /// </summary>
    public static string FormatSoftFail(string message)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatSoftFail", "软失败：{0}"), message);

    /// <summary>
    /// elapsedMs is a long, so durations past int range still format; for example hint "X" and 42
    /// give "估值预热跳过（X） 42ms".
    /// </summary>
    public static string FormatGuzhiSkipped(string hintText, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatGuzhiSkipped", "估值预热跳过（{0}） {1}ms"), hintText, elapsedMs);

    public static string FormatGuzhiRows(int rows, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatGuzhiRows", "估值 {0} 行 {1}ms"), rows, elapsedMs);

    public static string FormatIndexMounted(int catalogCount, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatIndexMounted", "指数面板已挂载，码表 {0} 条 + 本机缓存灌板 + 预布局 {1}ms"), catalogCount, elapsedMs);

    public static string FormatMountedBackgroundFill(long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatMountedBackgroundFill", "已挂载，后台灌数 {0}ms"), elapsedMs);

    /// <summary>
    /// A null ratingDate becomes an empty string, leaving the middle segment blank; for example
    /// 120, null, 35 give "F=120 ·  · 仅暖公募（Q/S 后台）35ms".
    /// </summary>
    public static string FormatRatingFill(int totalRows, string? ratingDate, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatRatingFill", "F={0} · {1} · 仅暖公募（Q/S 后台）{2}ms"),
            totalRows, ratingDate ?? string.Empty, elapsedMs);

    public static string FormatManagerFill(int indexRows, string? ratingDate, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatManagerFill", "公募={0} · mgrlist=按需 · {1} {2}ms"),
            indexRows, ratingDate ?? string.Empty, elapsedMs);

    /// <summary>
    /// publicGmRows, qsAssetRows, privatePeRows and elapsedMs fill {0} to {3} in that order, so the
    /// argument order must match the template.
    /// </summary>
    public static string FormatCompanyFill(int publicGmRows, int qsAssetRows, int privatePeRows, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatCompanyFill", "公募={0} · 集合={1} · 私募={2} · {3}ms"),
            publicGmRows, qsAssetRows, privatePeRows, elapsedMs);

    public static string FormatAccountMounted(string dealPrewarm, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatAccountMounted", "账户面板已挂载，{0}，读模型按需加载 {1}ms"), dealPrewarm, elapsedMs);

    public static string FormatFavoritesEmpty(long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatFavoritesEmpty", "自选为空 {0}ms"), elapsedMs);

    /// <summary>
    /// The two row counts are printed as "a+b", not summed: 5, 8, 2, 30 give "自选 5 码 / 8+2 行 30ms".
    /// </summary>
    public static string FormatFavorites(int codeCount, int favoriteRows, int moneyFavoriteRows, long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatFavorites", "自选 {0} 码 / {1}+{2} 行 {3}ms"),
            codeCount, favoriteRows, moneyFavoriteRows, elapsedMs);

    public static string FormatSettingsReady(long elapsedMs)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("SurfacePrewarmFormatSettingsReady", "设置面板已就绪 {0}ms"), elapsedMs);
}
