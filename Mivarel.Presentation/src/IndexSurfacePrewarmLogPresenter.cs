/*
 * Formats the WarmIndex startup and warning lines and works out the prewarm time not covered by
 * any measured phase. BuildOkStartupLog calls ComputeResidualMs, so its residualMs field is always
 * elapsedMs minus the measured phases, held at zero or above. The two budget soft-fail warnings
 * share the same "budgetMs=… detail=…" shape.
 */
namespace Mivarel.Presentation;

/// <summary>
/// WarmIndex 与 startup 诊断行共享格式化（纯逻辑，无 WinUI / FileSystem）。
/// </summary>
public static class IndexSurfacePrewarmLogPresenter
{
    public static string BuildCatalogFailWarn(string message) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"catalog load fail: {message}");

    /// <summary>与 <see cref="BuildRelatedFundsBudgetSoftFailWarn"/> / industry-board 对称。</summary>
    public static string BuildCatalogBudgetSoftFailWarn(int budgetMs, string detail) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"catalog prewarm budget soft-fail budgetMs={budgetMs} detail={detail}");

    /// <summary>与 <see cref="IndexPrewarmDiagLogPresenter.BuildIndustryBoardBudgetSoftFailLog"/> / related-funds 对称。</summary>
    public static string BuildRelatedFundsBudgetSoftFailWarn(int budgetMs, string detail) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"related-funds prewarm budget soft-fail budgetMs={budgetMs} detail={detail}");

    /// <summary>
    /// Returns the part of elapsedMs that the catalog, snapshot, prelayout, industry-wait and
    /// optional related phases do not account for.
    /// </summary>
    public static long ComputeResidualMs(
        long elapsedMs,
        long catalogMs,
        long snapMs,
        long prelayoutMs,
        long industryWaitMs,
        long relatedMs)
    {
        var sub = catalogMs + snapMs + prelayoutMs + industryWaitMs;
        // A negative relatedMs, such as the default of -1 in BuildOkStartupLog, means the related
        // phase was not measured, so it is left out of the sum.
        if (relatedMs >= 0)
        {
            sub += relatedMs;
        }

        var residual = elapsedMs - sub;
        // The result is held at zero when the phases add up to more than elapsedMs. For example,
        // elapsed 1000 with phases 400+200+300+100+50 gives a sum of 1050 and a residual of -50,
        // which is returned as 0.
        return residual > 0 ? residual : 0;
    }

    public static string BuildOkStartupLog(
        string isoNow,
        int catalogCount,
        long elapsedMs,
        long catalogMs,
        long snapMs,
        long prelayoutMs,
        long industryWaitMs,
        bool networkDeferred = false,
        long relatedMs = -1)
    {
        // The residual is computed from the same inputs that are printed, so the logged fields
        // always add up to elapsedMs when the residual is not held at zero.
        var residual = ComputeResidualMs(
            elapsedMs,
            catalogMs,
            snapMs,
            prelayoutMs,
            industryWaitMs,
            relatedMs);

        // relatedMs is printed raw, so an unmeasured phase shows as -1. networkDeferred is written
        // as 1 or 0 rather than True or False.
        return string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmIndex catalog={catalogCount} painted=local-cache+prelayout " +
            $"elapsedMs={elapsedMs} catalogMs={catalogMs} snapMs={snapMs} prelayoutMs={prelayoutMs} " +
            $"industryWaitMs={industryWaitMs} relatedMs={relatedMs} residualMs={residual} " +
            $"networkDeferred={(networkDeferred ? 1 : 0)}");
    }

    /// <summary>gate 外后台 related 回灌完成一行。</summary>
    public static string BuildRelatedDeferredStartupLog(
        string isoNow,
        long relatedMs,
        long hydrateMs,
        long elapsedMs) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmIndex phase=related-deferred relatedMs={relatedMs} " +
            $"hydrateMs={hydrateMs} elapsedMs={elapsedMs}");
}
