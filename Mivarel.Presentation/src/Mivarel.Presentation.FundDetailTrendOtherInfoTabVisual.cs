/*
 * Sealed immutable record of the active tab, three visibility flags and body text.
 */
namespace Mivarel.Presentation;

public sealed record FundDetailTrendOtherInfoTabVisual(
    FundDetailTrendOtherInfoTab ActiveTab,
    bool ShowJjgkPanel,
    bool ShowBodyPanel,
    bool ShowPeriodBar,
    string BodyText);
