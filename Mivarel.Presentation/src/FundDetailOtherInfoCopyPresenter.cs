namespace Mivarel.Presentation;

/// <summary>
/// Presentation boundary for the other-info tab copy.
/// </summary>
public static class FundDetailOtherInfoCopyPresenter
{
    /// <summary>Formats the 净值走势 tab caption.</summary>
    public static string FormatTab(string tabLabel) => $"净值走势：{tabLabel}";
}
