/*
 * Builds single-line key=value log messages for the board compare-enrich and date-overlay steps.
 * Each builder formats with the invariant culture, so numbers and dates read the same under any
 * machine locale. Every method is a pure function of its arguments and holds no state.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public static class BoardCompareEnrichApplyLogPresenter
{
    public static string BuildDateOverlayRowsLog(LegacyBoardSection section, int patches, int displayChanged, int sourceChanged)
        => string.Create(CultureInfo.InvariantCulture, $"board-date-overlay rows section={section} patches={patches} displayChanged={displayChanged} sourceChanged={sourceChanged}");

    /// <summary>
    /// A null local or live date interpolates as an empty value, so the line still carries every
    /// key. For example, a missing live date prints "live=" with nothing after it.
    /// </summary>
    public static string BuildDateOverlayApplyLog(LegacyBoardSection section, DateOnly? local, DateOnly? live)
        => string.Create(CultureInfo.InvariantCulture, $"board-date-overlay apply section={section} local={local:yyyy-MM-dd} live={live:yyyy-MM-dd}");

    public static string BuildEnrichSuppressedLog(LegacyBoardSection section, DateOnly? boardMax, DateOnly? snapshotAsOf)
        => string.Create(CultureInfo.InvariantCulture, $"board-compare-enrich-suppressed section={section} boardMax={boardMax:yyyy-MM-dd} snapshotAsOf={snapshotAsOf:yyyy-MM-dd}");

    public static string BuildEnrichInplaceLog(LegacyBoardSection section, int sourceChanged, int displayChanged, bool viewport, int payload)
    {
        // The mode tag depends only on the viewport flag: true gives mode=inpc and false gives
        // mode=silent. Both the raw flag and the tag are written to the line.
        var mode = viewport ? "inpc" : "silent";
        return string.Create(CultureInfo.InvariantCulture, $"board-compare-enrich-inplace section={section} sourceChanged={sourceChanged} displayChanged={displayChanged} viewport={viewport} payload={payload} mode={mode}");
    }

    public static string BuildEnrichSkipReplaceLog(LegacyBoardSection section, int rows)
        => string.Create(CultureInfo.InvariantCulture, $"board-compare-enrich-skip-replace section={section} reason=qs-sm-await-navbin rows={rows}");

    public static string BuildEnrichReplaceSparseLog(
        LegacyBoardSection section,
        int sourceRows,
        int snapshotRows)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-enrich-replace reason=sparse-source section={section} source={sourceRows} snapshot={snapshotRows}");
}
