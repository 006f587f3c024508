/*
 * Holds fixed status strings and action labels for the trend chart. The format helpers prefix the
 * chart title and a full-width colon, and the bool overloads pick between paired shown/hidden or
 * percent/value messages.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendChromeCopyPresenter
{
    public const string KeepPercentUnderSplice = "净值走势图：叠加模式下请保持百分比坐标";
    public const string SwitchedToPercent = "净值走势图：已切换百分比坐标";
    public const string SwitchedToValue = "净值走势图：已切换值坐标";
    public const string RightPaneHidden = "净值走势图：已隐藏右边信息栏";
    public const string RightPaneShown = "净值走势图：已显示右边信息栏";
    public const string BottomInfoHidden = "净值走势图：已隐藏下边信息栏";
    public const string BottomInfoShown = "净值走势图：已显示下边信息栏";
    public const string SpliceCancelled = "净值走势图：已取消基金叠加";
    public const string NoExportData = "净值走势图：当前无可导出数据";
    public const string ChartTitleFallback = "净值走势图";
    public const string UnknownCodeFallback = "unknown";
    public const string AddOtherFavoriteAction = "加入其它自选";
    public const string RemoveOtherFavoriteAction = "移除其它自选";
    public const string SetFavoriteAction = "设置自选基金";

    public static string FormatPercentModeStatus(bool percentMode)
    {
        return percentMode ? SwitchedToPercent : SwitchedToValue;
    }

    public static string FormatRightPaneStatus(bool hidden)
    {
        return hidden ? RightPaneHidden : RightPaneShown;
    }

    public static string FormatBottomInfoStatus(bool hidden)
    {
        return hidden ? BottomInfoHidden : BottomInfoShown;
    }

    /// <summary>
    /// The path is embedded exactly as given, after the CSV label.
    /// </summary>
    public static string FormatExported(string filePath)
    {
        return $"{ChartTitleFallback}：已导出 CSV {filePath}";
    }

    public static string FormatExportFailed(string reason)
    {
        return $"{ChartTitleFallback}：导出失败，{reason}";
    }

    public static string FormatStatus(string detail)
    {
        return $"{ChartTitleFallback}：{detail}";
    }

    /// <summary>
    /// The action name is placed directly before the suffix, with no separator.
    /// </summary>
    public static string FormatUnsupported(string actionName)
    {
        return $"{ChartTitleFallback}：{actionName}暂未接入，本轮保持灰置。";
    }
}
