/*
 * Fixed column counts, default pixel widths and minimum widths for the listed-fund browse table,
 * where paid mode appends one extra AI readout column at index 13 after the 13 shared columns.
 * CreateColumnWidths gives callers their own width array to resize, and MinColumnWidth supplies
 * the per-column floor to use while resizing.
 */
namespace Mivarel.Presentation;

/// <summary>场内列表列宽与列数（付费列追加在末尾）。</summary>
public static class ListedFundBrowseColumnLayout
{
    /// <summary>
    /// Each count equals the length of its width array: 13 for DefaultColumnWidths and 14 for
    /// PaidColumnWidths.
    /// </summary>
    public const int FreeColumnCount = 13;
    public const int PaidColumnCount = 14;
    /// <summary>
    /// The widest layout, so it is the count to size storage for when either mode may be shown.
    /// </summary>
    public const int ColumnCount = PaidColumnCount;

    public const int NameColumnIndex = 2;

    public const int AiReadoutColumnIndex = 13;

    public const double AiReadoutColumnWidth = 168;

    public const double MinColumnWidthDefault = 48;
    public const double MinColumnWidthSeq = 40;
    public const double MinColumnWidthName = 80;

    public static readonly double[] DefaultColumnWidths =
    [
        48, 72, 200, 88, 88, 72, 72, 72, 72, 88, 88, 88, 80
    ];

    public static readonly double[] PaidColumnWidths =
    [
        48, 72, 200, 88, 88, 72, 72, 72, 72, 88, 88, 88, 80, AiReadoutColumnWidth
    ];

    public static int ResolveColumnCount(bool isPaid)
    {
        return isPaid ? PaidColumnCount : FreeColumnCount;
    }

    public static double[] CreateColumnWidths(bool isPaid)
    {
        var source = isPaid ? PaidColumnWidths : DefaultColumnWidths;
        // A fresh copy is returned because readonly only fixes the array reference, and a caller
        // resizing columns would otherwise change the shared defaults for every later caller.
        var copy = new double[source.Length];
        Array.Copy(source, copy, source.Length);
        return copy;
    }

    public static double MinColumnWidth(int columnIndex)
    {
        if (columnIndex == 0)
        {
            return MinColumnWidthSeq;
        }

        if (columnIndex == NameColumnIndex)
        {
            return MinColumnWidthName;
        }

        // The AI column's minimum equals its default width of 168, so it can never be narrowed
        // below that width.
        if (columnIndex == AiReadoutColumnIndex)
        {
            return AiReadoutColumnWidth;
        }

        return MinColumnWidthDefault;
    }
}
