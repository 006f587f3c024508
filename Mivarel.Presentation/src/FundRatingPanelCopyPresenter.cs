/*
 * Supplies the rating tab's visible texts, each fetched from UiMessages.Get with a message key and
 * a Chinese default. The properties are expression-bodied, so every read calls UiMessages.Get
 * again instead of holding a cached string. The two format methods insert a count or a star number
 * using the invariant culture.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>基金评级 Tab 可见文案（可单测）。</summary>
public static class FundRatingPanelCopyPresenter
{
    public static string StrategyChipTitle => UiMessages.Get("RatingPanelStrategyChipTitle", "策略");
    public static string TypeChipTitle => UiMessages.Get("RatingPanelTypeChipTitle", "类型");
    public static string TypeColumnHeader => UiMessages.Get("RatingPanelTypeColumnHeader", "类型");
    public static string EquityActive => UiMessages.Get("RatingPanelEquityActive", "权益主动");
    public static string IndexPassive => UiMessages.Get("RatingPanelIndexPassive", "指数被动");
    public static string FixedIncome => UiMessages.Get("RatingPanelFixedIncome", "固收");
    public static string Money => UiMessages.Get("RatingPanelMoney", "货币");

    public static string CollectiveRatingScopeHint =>
        UiMessages.Get("RatingPanelCollectiveRatingScopeHint", "仅展示已纳入评级的产品类型，QDLP/货币型/其他暂未参与评级");

    public static string PrivateChipScrollMoreHint =>
        UiMessages.Get("RatingPanelPrivateChipScrollMoreHint", "策略较多时可左右滑动查看更多");

    public static string FormatPrivateChipScrollMoreHint(int strategyCount)
    {
        // A zero or negative count shows the general hint without a total. For example, 7 produces
        // the formatted text containing 7, while 0 produces the plain scroll hint.
        if (strategyCount <= 0)
        {
            return PrivateChipScrollMoreHint;
        }

        // The text fetched by key is used as the format string, so a translated entry must keep
        // its {0} placeholder or the count is lost.
        return string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("RatingPanelFormatPrivateChipScrollMoreHint", "共 {0} 类策略，窄窗请左右滑动查看更多"),
            strategyCount);
    }

    public static string EmptyZeroOk => UiMessages.Get("RatingPanelEmptyZeroOk", "0 条（接口正常）");
    public static string ListLoadFailed => UiMessages.Get("RatingPanelListLoadFailed", "基金评级列表加载失败，请点击重试");
    public static string RetryAction => UiMessages.Get("RatingPanelRetryAction", "重试");
    public static string FormatStarFilter(int star) => string.Format(
        System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("RatingPanelFormatStarFilter", "{0}星"), star);

    public static string AutomationList => UiMessages.Get("RatingPanelAutomationList", "基金评级列表");
    public static string AutomationStrategyFilter => UiMessages.Get("RatingPanelAutomationStrategyFilter", "评级策略筛选");
    public static string AutomationStarFilter => UiMessages.Get("RatingPanelAutomationStarFilter", "评级星级筛选");
    public static string AutomationKeyword => UiMessages.Get("RatingPanelAutomationKeyword", "评级关键字");
    public static string AutomationRetry => UiMessages.Get("RatingPanelAutomationRetry", "重试加载评级列表");
}
