/*
 * Builds compare-probe log lines for a stage and surface. There is a short form for no source rows
 * and a full form with week counts.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class BoardCompareProbeLogPresenter
{
    public static string BuildNoSourceLog(string stage, string surface)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-probe stage={stage} surface={surface} source=0");

    /// <summary>
    /// prevProbe is appended right after samples with no separator, so the caller supplies any
    /// spacing and key.
    /// </summary>
    public static string BuildProbeLog(
        string stage,
        string surface,
        int sourceEmptyWeek,
        int sourceFilledWeek,
        int displayEmptyWeek,
        int displayFilledWeek,
        string samples,
        string prevProbe)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-probe stage={stage} surface={surface} sourceEmptyWeek={sourceEmptyWeek} sourceFilledWeek={sourceFilledWeek} displayEmptyWeek={displayEmptyWeek} displayFilledWeek={displayFilledWeek} samples={samples}{prevProbe}");
}
