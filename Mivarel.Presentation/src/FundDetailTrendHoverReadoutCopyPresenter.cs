using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Hover-readout row labels for the dual-NAV chart. Centralized here per Presenter rules.</summary>
public static class FundDetailTrendHoverReadoutCopyPresenter
{
    /// <summary>
    /// Each label is looked up by key, with the Chinese text as the default when no localized entry
    /// exists.
    /// </summary>
    public static string HistoryNav => UiMessages.Get("FundDetailTrendHoverReadoutHistoryNav", "复权净值");
    public static string PercentNav => UiMessages.Get("FundDetailTrendHoverReadoutPercentNav", "涨幅");
    public static string MoneyNav => UiMessages.Get("FundDetailTrendHoverReadoutMoneyNav", "7日年化");
}
