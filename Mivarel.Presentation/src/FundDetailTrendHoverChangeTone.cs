namespace Mivarel.Presentation;

/// <summary>
/// Tone of the daily change in the hover readout.
/// </summary>
public enum FundDetailTrendHoverChangeTone
{
    None,
    Up,
    Down,
    Flat
}
