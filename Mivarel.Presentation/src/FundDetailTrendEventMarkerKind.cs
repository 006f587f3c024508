namespace Mivarel.Presentation;

/// <summary>
/// Event marker on the NAV trend.
/// </summary>
public enum FundDetailTrendEventMarkerKind
{
    Dividend,
    Split
}
