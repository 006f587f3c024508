/*
 * Supplies the titles for the indicator and line picker. Each is looked up through UiMessages.Get
 * by key, with the inline Chinese text passed as the second argument.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 指标 / 画线选择窗口左侧列表与右侧主标题用户可见文案。
/// </summary>
public static class IndexMarketIndicatorPickCopyPresenter
{
    /// <summary>
    /// Expression-bodied, so the lookup runs again on every access.
    /// </summary>
    public static string TitleMaSma => UiMessages.Get("IndexMarketIndicatorPickTitleMaSma", "均线 (SMA)");

    public static string TitleEma => UiMessages.Get("IndexMarketIndicatorPickTitleEma", "EMA");

    public static string TitleBoll => UiMessages.Get("IndexMarketIndicatorPickTitleBoll", "布林带 (BOLL)");

    public static string TitleMa2Cross => UiMessages.Get("IndexMarketIndicatorPickTitleMa2Cross", "2MA CROSS");

    public static string TitleMacd => UiMessages.Get("IndexMarketIndicatorPickTitleMacd", "MACD");

    public static string TitleKdj => UiMessages.Get("IndexMarketIndicatorPickTitleKdj", "KDJ");

    public static string TitleRsi => UiMessages.Get("IndexMarketIndicatorPickTitleRsi", "RSI");

    /// <summary>
    /// The pane names and the volume and amount titles reuse strings from other presenters, so both
    /// screens show identical wording.
    /// </summary>
    public static string PaneMain => IndexMarketIndicatorSettingsCopyPresenter.NavMain;

    public static string PaneSub => IndexMarketIndicatorSettingsCopyPresenter.NavSub;

    public static string TitleVolume => IndexMarketCandleCopyPresenter.Volume;

    public static string TitleAmount => IndexMarketCandleCopyPresenter.Amount;
}
