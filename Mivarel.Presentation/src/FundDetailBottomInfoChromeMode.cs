namespace Mivarel.Presentation;

/// <summary>
/// Shows the bottom info panel per trend view: full tabs, valuation views with the full strip hidden or holdings only, or hidden.
/// </summary>
public enum FundDetailBottomInfoChromeMode
{
    FullTabs,
    GuZhiHiddenFullStrip,
    GuZhiHoldingsOnly,
    Hidden
}
