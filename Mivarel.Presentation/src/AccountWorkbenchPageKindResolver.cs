/*
 * Maps tab text to an asset or report page kind, and maps each kind back to its title and subtitle
 * text. The title and subtitle methods take the kind that the resolve methods produce. Resolving a
 * full tab label and then asking for its title returns that same label.
 */
namespace Mivarel.Presentation;

public static class AccountWorkbenchPageKindResolver
{
    public static AccountAssetsPageKind ResolveAssetsPage(string? targetTab)
    {
        // Null becomes empty and surrounding whitespace is trimmed. The comparisons are then
        // exact, ordinal and case-sensitive, so "  x " matches a label "x" but partial text
        // matches nothing.
        var n = (targetTab ?? string.Empty).Trim();
        if (n == AccountWorkbenchPageKindCopyPresenter.TabTradeFlow
            || n == AccountWorkbenchPageKindCopyPresenter.TabTradeShort)
        {
            return AccountAssetsPageKind.TradeFlow;
        }

        if (n == AccountWorkbenchPageKindCopyPresenter.TabCashFlow
            || n == AccountWorkbenchPageKindCopyPresenter.TabCashShort)
        {
            return AccountAssetsPageKind.CashFlow;
        }

        if (n == AccountWorkbenchPageKindCopyPresenter.TabHistoryHoldings
            || n == AccountWorkbenchPageKindCopyPresenter.TabHistoryShort)
        {
            return AccountAssetsPageKind.HistoryHoldings;
        }

        // Anything unmatched, including null or blank input, falls back to the holdings page.
        return AccountAssetsPageKind.Holdings;
    }

    /// <summary>
    /// Uses the same trimming and exact matching as ResolveAssetsPage, checked in the order period,
    /// curve, diagnosis, recommendation.
    /// </summary>
    public static AccountReportPageKind ResolveReportPage(string? targetTab)
    {
        var n = (targetTab ?? string.Empty).Trim();
        if (n == AccountWorkbenchPageKindCopyPresenter.TabPeriod
            || n == AccountWorkbenchPageKindCopyPresenter.TabPeriodFull)
        {
            return AccountReportPageKind.Period;
        }

        if (n == AccountWorkbenchPageKindCopyPresenter.TabCurve
            || n == AccountWorkbenchPageKindCopyPresenter.TabCurveFull)
        {
            return AccountReportPageKind.Curve;
        }

        if (n == AccountWorkbenchPageKindCopyPresenter.TabDiagnosis
            || n == AccountWorkbenchPageKindCopyPresenter.TabDiagnosisFull)
        {
            return AccountReportPageKind.Diagnosis;
        }

        // Three labels, including the risk variant, all open the recommendation page.
        if (n == AccountWorkbenchPageKindCopyPresenter.TabRecommend
            || n == AccountWorkbenchPageKindCopyPresenter.TabRecommendFull
            || n == AccountWorkbenchPageKindCopyPresenter.TabRecommendRisk)
        {
            return AccountReportPageKind.Recommendation;
        }

        // Unmatched or empty input defaults to the valuation report.
        return AccountReportPageKind.Valuation;
    }

    /// <summary>
    /// The discard arm covers Holdings and any other enum value, so an unexpected kind still gets
    /// the holdings title.
    /// </summary>
    public static string AssetsTitle(AccountAssetsPageKind kind) => kind switch
    {
        AccountAssetsPageKind.TradeFlow => AccountWorkbenchPageKindCopyPresenter.AssetsTitleTradeFlow,
        AccountAssetsPageKind.CashFlow => AccountWorkbenchPageKindCopyPresenter.AssetsTitleCashFlow,
        AccountAssetsPageKind.HistoryHoldings => AccountWorkbenchPageKindCopyPresenter.AssetsTitleHistory,
        _ => AccountWorkbenchPageKindCopyPresenter.AssetsTitleHoldings,
    };

    /// <summary>
    /// The trade flow and cash flow pages get an empty string, not null.
    /// </summary>
    public static string AssetsSubtitle(AccountAssetsPageKind kind) => kind switch
    {
        AccountAssetsPageKind.TradeFlow => string.Empty,
        AccountAssetsPageKind.CashFlow => string.Empty,
        AccountAssetsPageKind.HistoryHoldings => AccountWorkbenchPageKindCopyPresenter.AssetsSubtitleHistory,
        _ => AccountWorkbenchPageKindCopyPresenter.AssetsSubtitleHoldings,
    };

    public static string ReportTitle(AccountReportPageKind kind) => kind switch
    {
        AccountReportPageKind.Period => AccountWorkbenchPageKindCopyPresenter.ReportTitlePeriod,
        AccountReportPageKind.Curve => AccountWorkbenchPageKindCopyPresenter.ReportTitleCurve,
        AccountReportPageKind.Diagnosis => AccountWorkbenchPageKindCopyPresenter.ReportTitleDiagnosis,
        AccountReportPageKind.Recommendation => AccountWorkbenchPageKindCopyPresenter.ReportTitleRecommendation,
        _ => AccountWorkbenchPageKindCopyPresenter.ReportTitleValuation,
    };

    /// <summary>
    /// Period gets an empty subtitle; Valuation and any unlisted kind get the valuation subtitle.
    /// </summary>
    public static string ReportSubtitle(AccountReportPageKind kind) => kind switch
    {
        AccountReportPageKind.Period => string.Empty,
        AccountReportPageKind.Curve => AccountWorkbenchPageKindCopyPresenter.ReportSubtitleCurve,
        AccountReportPageKind.Diagnosis => AccountWorkbenchPageKindCopyPresenter.ReportSubtitleDiagnosis,
        AccountReportPageKind.Recommendation => AccountWorkbenchPageKindCopyPresenter.ReportSubtitleRecommendation,
        _ => AccountWorkbenchPageKindCopyPresenter.ReportSubtitleValuation,
    };
}
