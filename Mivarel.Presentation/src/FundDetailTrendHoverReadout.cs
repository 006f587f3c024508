namespace Mivarel.Presentation;

/// <summary>
/// Pure presentation model for the hover readout: date, labelled NAV value and change with its tone.
/// </summary>
public sealed record FundDetailTrendHoverReadout(
    string DateText,
    string NavLabel,
    string NavText,
    string ChangeText,
    FundDetailTrendHoverChangeTone ChangeTone);
