namespace Mivarel.Presentation;

/// <summary>
/// Drag-editing state of the statistics range on the trend chart.
/// </summary>
public enum FundDetailTrendStatAreaSetState
{
    None,
    Prepare,
    SettingLeft,
    SettingRight
}
