/*
 * Shapes a list of diagnosis conclusions into a "verdict first" view: a one-line headline, the top
 * highlights, severity-grouped list rows, section headers, badge text and the stable keys of the
 * bottom tabs. All visible wording is fetched from AccountDiagnosisVerdictCopyPresenter, while
 * this code decides which text applies and which conclusions appear in what order. Every severity
 * sort uses the enum's underlying order, descending. Data-gap conclusions are left out of headline
 * issues and placed after the others in highlights, but they still appear in the grouped rows.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>组合诊断结论列表行。</summary>
public readonly record struct DiagnosisConclusionListRow(
    bool IsGroupHeader,
    AccountDiagnosisSeverity Severity,
    AccountDiagnosisConclusion? Conclusion);

/// <summary>
/// 「体检结论 / 基本面」底部 Tab 稳定 key。
/// </summary>
public static class DiagnosisSectionTabs
{
    /// <summary>
    /// Tab keys are stable identifiers, not display text; Ordered fixes the tab order.
    /// </summary>
    public const string Conclusions = "conclusions";
    public const string Market = "market";

    public static readonly IReadOnlyList<string> Ordered = new[] { Conclusions, Market };

    /// <summary>默认落在「体检结论」页。</summary>
    public const string Default = Conclusions;
}

/// <summary>
/// 组合诊断「结论优先」展示规则：体检结论前置、分组、健康分与 headline 三态。
/// 不访问数据库、UI 控件或 Windows API。
/// </summary>
public static class DiagnosisVerdictPresenter
{
    /// <summary>
    /// Default number of conclusions SelectHighlights returns.
    /// </summary>
    public const int HighlightCount = 3;
    /// <summary>
    /// Only this many issue titles are written out in the headline; the rest are summarized as a
    /// count.
    /// </summary>
    public const int HeadlineMaxItems = 2;

    public static string EmptyHeadline => AccountDiagnosisVerdictCopyPresenter.EmptyHeadline;
    public static string AllClearHeadline => AccountDiagnosisVerdictCopyPresenter.AllClearHeadline;

    /// <summary>三态首行：空结论、待确认、全部正常；否则列出最高级问题。</summary>
    public static string BuildHeadline(IReadOnlyList<AccountDiagnosisConclusion>? conclusions)
    {
        if (conclusions is null || conclusions.Count == 0)
        {
            return EmptyHeadline;
        }

        // Issues are non-gap, non-Ok conclusions, sorted by severity descending; each uses its
        // trimmed title, falling back to Dimension, and blank results are dropped.
        List<string> issueTitles = conclusions
            .Where(c => !c.IsDataGap && c.Severity != AccountDiagnosisSeverity.Ok)
            .OrderByDescending(c => c.Severity)
            .Select(c => string.IsNullOrWhiteSpace(c.Title) ? c.Dimension : c.Title.Trim())
            .Where(t => !string.IsNullOrWhiteSpace(t))
            .ToList();

        // With no issues, any data gap gives the insufficient-data headline even if every other
        // conclusion is Ok; otherwise everything is clear.
        if (issueTitles.Count == 0)
        {
            bool hasDataGap = conclusions.Any(c => c.IsDataGap);
            return hasDataGap ? AccountDiagnosisVerdictCopyPresenter.DataInsufficientHeadline : AllClearHeadline;
        }

        string joined = string.Join(
            AccountDiagnosisVerdictCopyPresenter.HeadlineIssueJoin,
            issueTitles.Take(HeadlineMaxItems));
        // E.g. five issues: the first two are joined and 3 is passed to the suffix formatter; with
        // two or fewer the joined text stands alone.
        int rest = issueTitles.Count - HeadlineMaxItems;
        return rest > 0
            ? AccountDiagnosisVerdictCopyPresenter.FormatHeadlineRestSuffix(joined, rest)
            : joined;
    }

    /// <summary>最高 N 条结论：非待确认优先，再按严重度降序排序。</summary>
    public static IReadOnlyList<AccountDiagnosisConclusion> SelectHighlights(
        IReadOnlyList<AccountDiagnosisConclusion>? conclusions,
        int max = HighlightCount)
    {
        // A non-positive max returns an empty list instead of taking zero items.
        if (conclusions is null || conclusions.Count == 0 || max <= 0)
        {
            return Array.Empty<AccountDiagnosisConclusion>();
        }

        // LINQ ordering is stable, so conclusions with the same gap flag and severity keep their
        // input order.
        return conclusions
            .OrderBy(c => c.IsDataGap ? 1 : 0)
            .ThenByDescending(c => c.Severity)
            .Take(max)
            .ToList();
    }

    /// <summary>共 N 条。</summary>
    public static string BuildCountText(int count) =>
        AccountDiagnosisVerdictCopyPresenter.FormatCountText(count);

    /// <summary>
    /// Any severity other than Ok or Alert gets the warn badge.
    /// </summary>
    public static string BadgeText(AccountDiagnosisSeverity severity) => severity switch
    {
        AccountDiagnosisSeverity.Ok => AccountDiagnosisVerdictCopyPresenter.BadgeOk,
        AccountDiagnosisSeverity.Alert => AccountDiagnosisVerdictCopyPresenter.BadgeAlert,
        _ => AccountDiagnosisVerdictCopyPresenter.BadgeWarn
    };

    public static string BuildConclusionSectionHeader(int count) =>
        AccountDiagnosisVerdictCopyPresenter.FormatConclusionSectionHeader(count);

    public static string BuildMarketSectionHeader(int sectionCount)
    {
        // A zero or negative count shows the empty-market header instead of a count.
        return sectionCount > 0
            ? AccountDiagnosisVerdictCopyPresenter.FormatMarketSectionHeader(sectionCount)
            : AccountDiagnosisVerdictCopyPresenter.MarketHeaderEmpty;
    }

    public static string BuildRecommendationSectionHeader(string? riskDisplayName, bool hasRecommendation)
    {
        // Without a recommendation the pending header is shown whatever the risk name.
        if (!hasRecommendation)
        {
            return AccountDiagnosisVerdictCopyPresenter.RecommendationHeaderPending;
        }

        return !string.IsNullOrWhiteSpace(riskDisplayName)
            ? AccountDiagnosisVerdictCopyPresenter.FormatRecommendationSectionHeader(riskDisplayName)
            : AccountDiagnosisVerdictCopyPresenter.RecommendationHeaderPlain;
    }

    public static string RecommendationEmptyPrompt => AccountDiagnosisVerdictCopyPresenter.RecommendationEmptyPrompt;

    public static string GroupHeaderText(AccountDiagnosisSeverity severity) => severity switch
    {
        AccountDiagnosisSeverity.Ok => AccountDiagnosisVerdictCopyPresenter.GroupOk,
        AccountDiagnosisSeverity.Alert => AccountDiagnosisVerdictCopyPresenter.GroupAlert,
        _ => AccountDiagnosisVerdictCopyPresenter.GroupWarn
    };

    /// <summary>风险级别 + 是否含瞬取需求。</summary>
    public static string BuildRiskSummaryText(ClientRiskTolerance risk, bool needInstantLiquidity)
    {
        string level = RiskToleranceOptionPresenter.ToLabel(risk);
        // An unspecified risk level gives the unset summary and ignores the liquidity flag.
        if (risk == ClientRiskTolerance.Unspecified)
        {
            return AccountDiagnosisVerdictCopyPresenter.FormatRiskSummaryUnset(level);
        }

        return needInstantLiquidity
            ? AccountDiagnosisVerdictCopyPresenter.FormatRiskSummaryWithLiquidity(
                level,
                AccountProfileCopyPresenter.InstantLiquidity)
            : AccountDiagnosisVerdictCopyPresenter.FormatRiskSummary(level);
    }

    /// <summary>分组行：先 Alert / Warn / Ok 分区标题，再该级结论（首版不折叠）。</summary>
    public static IReadOnlyList<DiagnosisConclusionListRow> BuildGroupedConclusionRows(
        IReadOnlyList<AccountDiagnosisConclusion>? conclusions)
    {
        if (conclusions is null || conclusions.Count == 0)
        {
            return Array.Empty<DiagnosisConclusionListRow>();
        }

        // A stable descending sort keeps input order within each severity group.
        List<AccountDiagnosisConclusion> ordered = conclusions
            .OrderByDescending(c => c.Severity)
            .ToList();

        // The extra capacity leaves room for group header rows.
        List<DiagnosisConclusionListRow> rows = new(ordered.Count + 3);
        AccountDiagnosisSeverity? lastGroup = null;
        foreach (AccountDiagnosisConclusion conclusion in ordered)
        {
            // Because the list is sorted, a header row is added once per distinct severity; header
            // rows carry a null Conclusion.
            if (lastGroup != conclusion.Severity)
            {
                rows.Add(new DiagnosisConclusionListRow(true, conclusion.Severity, null));
                lastGroup = conclusion.Severity;
            }

            rows.Add(new DiagnosisConclusionListRow(false, conclusion.Severity, conclusion));
        }

        return rows;
    }

    /// <summary>市场环境卡片正文：去掉“市场环境：”标题前缀，避免重复。</summary>
    public static string ToMarketCardBody(string raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return AccountDiagnosisVerdictCopyPresenter.MarketCardEmptyBody;
        }

        string text = raw.Trim();
        // Looks for the full-width colon; only one near the start counts as a title separator,
        // e.g. "市场环境：震荡" splits at 4 and yields "震荡", while a colon at position 24 or later keeps
        // the whole text.
        int split = text.IndexOf('：');
        const int maxTitleLength = 24;
        if (split >= 0 &&
            split < maxTitleLength)
        {
            string body = text[(split + 1)..].Trim();
            // A title with nothing after the colon shows the empty-body text instead of a blank
            // card.
            return string.IsNullOrWhiteSpace(body)
                ? AccountDiagnosisVerdictCopyPresenter.MarketCardEmptyBody
                : body;
        }

        return text;
    }
}
