/*
 * Builds volume and amount legend captions from localisable templates looked up by key, with
 * built-in defaults, and formats them with the invariant culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class IndexMarketVolumeLegendCopyPresenter
{
    /// <summary>
    /// Both labels forward to the candle copy presenter, so the legend and the candle views share
    /// one wording.
    /// </summary>
    public static string Volume => IndexMarketCandleCopyPresenter.Volume;

    public static string Amount => IndexMarketCandleCopyPresenter.Amount;

    public static string FormatAmountLegend(string totalFormatted) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("IndexMarketVolumeLegendFormatAmountLegend", "{0}  总量:{1}"),
            Amount,
            totalFormatted);

    public static string FormatVolumeLegend(string vmaLabel, string totalFormatted) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("IndexMarketVolumeLegendFormatVolumeLegend", "{0}({1})  总量:{2}"),
            Volume,
            vmaLabel,
            totalFormatted);

    /// <summary>
    /// Unlike the other members this builds its text directly and does not pass through a
    /// UiMessages key, so it cannot be re-worded by a template.
    /// </summary>
    public static string FormatVolumeWithMa(string vmaLabel) => $"{Volume}({vmaLabel})";

    public static string FormatTitleTotal(string title, string totalFormatted) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("IndexMarketVolumeLegendFormatTitleTotal", "{0}  总量:{1}"),
            title,
            totalFormatted);
}
