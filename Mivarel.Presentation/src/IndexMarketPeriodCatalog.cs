/*
 * Maps each period kind to its data source family, minute bucket size, label and chart title, with
 * ToolbarPeriods fixing four kinds and their order. GetChartTitleSuffix builds on GetMinuteBucket
 * and GetLabel for minute kinds. All text comes from IndexMarketPeriodCopyPresenter, and kinds
 * that a switch does not list fall back to the Daily text.
 */
namespace Mivarel.Presentation;

/// <summary>周期目录：数据族 + 标签 + 图表标题。</summary>
public static class IndexMarketPeriodCatalog
{
    public static readonly IndexMarketPeriodKind[] ToolbarPeriods =
    [
        IndexMarketPeriodKind.Intraday,
        IndexMarketPeriodKind.Daily,
        IndexMarketPeriodKind.Weekly,
        IndexMarketPeriodKind.Monthly,
    ];

    /// <summary>
    /// Intraday and the seven MinN kinds read minute data. Every other kind, including Daily,
    /// Weekly, Monthly and any unlisted value, goes to DailySource.
    /// </summary>
    public static IndexMarketPeriodDataFamily GetDataFamily(IndexMarketPeriodKind kind) =>
        kind is IndexMarketPeriodKind.Intraday
            or IndexMarketPeriodKind.Min1
            or IndexMarketPeriodKind.Min3
            or IndexMarketPeriodKind.Min5
            or IndexMarketPeriodKind.Min15
            or IndexMarketPeriodKind.Min30
            or IndexMarketPeriodKind.Min60
            or IndexMarketPeriodKind.Min240
            ? IndexMarketPeriodDataFamily.MinuteSource
            : IndexMarketPeriodDataFamily.DailySource;

    public static bool IsIntradayLine(IndexMarketPeriodKind kind) => kind == IndexMarketPeriodKind.Intraday;

    /// <summary>
    /// True for every kind except Intraday, so minute kinds such as Min5 count as candle periods
    /// too.
    /// </summary>
    public static bool IsCandlePeriod(IndexMarketPeriodKind kind) => !IsIntradayLine(kind);

    /// <summary>
    /// Gives the bar width in minutes, for example 15 for Min15. Intraday, Daily, Weekly and
    /// Monthly give 0, which GetChartTitleSuffix uses to tell minute candles apart.
    /// </summary>
    public static int GetMinuteBucket(IndexMarketPeriodKind kind) => kind switch
    {
        IndexMarketPeriodKind.Min1 => 1,
        IndexMarketPeriodKind.Min3 => 3,
        IndexMarketPeriodKind.Min5 => 5,
        IndexMarketPeriodKind.Min15 => 15,
        IndexMarketPeriodKind.Min30 => 30,
        IndexMarketPeriodKind.Min60 => 60,
        IndexMarketPeriodKind.Min240 => 240,
        _ => 0,
    };

    public static string GetLabel(IndexMarketPeriodKind kind) => kind switch
    {
        IndexMarketPeriodKind.Intraday => IndexMarketPeriodCopyPresenter.Intraday,
        IndexMarketPeriodKind.Daily => IndexMarketPeriodCopyPresenter.Daily,
        IndexMarketPeriodKind.Weekly => IndexMarketPeriodCopyPresenter.Weekly,
        IndexMarketPeriodKind.Monthly => IndexMarketPeriodCopyPresenter.Monthly,
        IndexMarketPeriodKind.Min1 => IndexMarketPeriodCopyPresenter.Min1,
        IndexMarketPeriodKind.Min3 => IndexMarketPeriodCopyPresenter.Min3,
        IndexMarketPeriodKind.Min5 => IndexMarketPeriodCopyPresenter.Min5,
        IndexMarketPeriodKind.Min15 => IndexMarketPeriodCopyPresenter.Min15,
        IndexMarketPeriodKind.Min30 => IndexMarketPeriodCopyPresenter.Min30,
        IndexMarketPeriodKind.Min60 => IndexMarketPeriodCopyPresenter.Min60,
        IndexMarketPeriodKind.Min240 => IndexMarketPeriodCopyPresenter.Min240,
        _ => IndexMarketPeriodCopyPresenter.Daily,
    };

    /// <summary>
    /// Intraday uses its plain label and the three long periods use their suffix texts. For Min5
    /// the bucket is 5, so the title is the Min5 label passed through FormatMinuteCandleTitle.
    /// </summary>
    public static string GetChartTitleSuffix(IndexMarketPeriodKind kind) => kind switch
    {
        IndexMarketPeriodKind.Intraday => IndexMarketPeriodCopyPresenter.Intraday,
        IndexMarketPeriodKind.Daily => IndexMarketPeriodCopyPresenter.DailyPanStatsSuffix,
        IndexMarketPeriodKind.Weekly => IndexMarketPeriodCopyPresenter.WeeklyPanStatsSuffix,
        IndexMarketPeriodKind.Monthly => IndexMarketPeriodCopyPresenter.MonthlyPanStatsSuffix,
        _ when GetMinuteBucket(kind) > 0 => IndexMarketPeriodCopyPresenter.FormatMinuteCandleTitle(GetLabel(kind)),
        _ => IndexMarketPeriodCopyPresenter.Daily,
    };
}
