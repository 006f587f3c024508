/*
 * Produces the column widths for an overlay table and sums them.
 */
namespace Mivarel.Presentation;

public static class ChromeOverlayTableWidthPresenter
{
    public static double[] ResolveWidths(
        IReadOnlyList<double> columnDefaultWidths,
        IReadOnlyList<double>? widths = null)
    {
        // Saved widths are used only when their count matches the defaults exactly. A list of any
        // other length is dropped whole and the defaults are copied, so both paths return a new
        // array.
        if (widths != null && widths.Count == columnDefaultWidths.Count)
        {
            return widths.ToArray();
        }

        var result = new double[columnDefaultWidths.Count];
        for (var i = 0; i < columnDefaultWidths.Count; i++)
        {
            result[i] = columnDefaultWidths[i];
        }

        return result;
    }

    /// <summary>
    /// An empty list sums to 0.
    /// </summary>
    public static double SumWidths(IReadOnlyList<double> widths)
    {
        double total = 0;
        for (var i = 0; i < widths.Count; i++)
        {
            total += widths[i];
        }

        return total;
    }
}
