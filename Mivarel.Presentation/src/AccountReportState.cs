/*
 * Holds, in one immutable value, everything the account report screen shows: login and connection
 * state, headline report metrics, the chosen page with its rows, the hide toggles and the
 * diagnosis results. The required leading parameters cover session and summary data, while each
 * page-specific or diagnosis value is optional with a default. The remaining types it uses come
 * from the Mivarel.Application.Accounts namespace.
 */
using System.Collections.Generic;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// Because this is a positional record, two states with equal values compare equal, and a change is
/// made by a with-expression that copies the state and replaces only the named fields. Every
/// optional list, the health score, the history, the sparklines and the recommendation default to
/// null rather than empty, so readers must check for null before use. The page fields default to
/// the Valuation kind.
/// </summary>
public sealed record AccountReportState(
    bool IsLoggedIn,
    string LoginStatusText,
    bool IsRefreshInProgress,
    string UserName,
    string UserId,
    string LoginId,
    string ConnectionText,
    string AppNodeBaseUrl,
    string VersionText,
    bool RememberUsername,
    bool AutoLogin,
    bool HasRemoteReport,
    string ReportPeriodText,
    decimal TotalProfit,
    decimal WinRate,
    decimal MaxDrawdown,
    int TradeCount,
    string ReportUpdatedAt,
    IReadOnlyList<AccountReportActivityItem> ActivityItems,
    string RefreshStatusText,
    string RealtimeModeText,
    string HintText,
    AccountReportPageKind PageKind = AccountReportPageKind.Valuation,
    string PageTitle = "持仓估值",
    string PageSubtitle = "",
    IReadOnlyList<AccountEquityCurvePoint>? EquityCurve = null,
    IReadOnlyList<AccountValuationRow>? ValuationRows = null,
    string? GuZhiDataVer = null,
    string? GuZhiStatusText = null,
    IReadOnlyList<AccountReportPeriodRow>? PeriodRows = null,
    string? PeriodBeginDateText = null,
    string? PeriodEndDateText = null,
    IReadOnlyList<AccountReportFundIntervalRow>? FundIntervalRows = null,
    bool HideFundIntervalClearedAtEnd = true,
    bool HideFundIntervalFullRedeem = false,
    bool HideValuationFullRedeem = true,
    IReadOnlyList<AccountDiagnosisConclusion>? DiagnosisConclusions = null,
    AccountDiagnosisSeverity DiagnosisOverallSeverity = AccountDiagnosisSeverity.Warn,
    ClientRiskTolerance RiskTolerance = ClientRiskTolerance.Unspecified,
    string RiskDisplayName = "未设置",
    RiskPortfolioRecommendation? Recommendation = null,
    IReadOnlyList<LegacyOtherProductHolding>? OtherProducts = null,
    string ClientContextText = "",
    string MarketThemeText = "",
    string HotIndustriesText = "",
    string PolicyNewsText = "",
    bool NeedInstantLiquidity = false,
    string DiagnosisVerdictText = "",
    string DiagnosisVerdictMetricsText = "",
    IReadOnlyList<AccountDiagnosisConclusion>? DiagnosisHighlights = null,
    // 终极功能：综合健康分 / 历史 / 趋势 / sparkline / 仅看问题 / 失败语义。
    AccountHealthScore? DiagnosisHealthScore = null,
    AccountDiagnosisHistory? DiagnosisHistory = null,
    DiagnosisTrendDirection DiagnosisTrend = DiagnosisTrendDirection.NoBaseline,
    DiagnosisSparkline? DiagnosisDrawdownSpark = null,
    DiagnosisSparkline? DiagnosisVolatilitySpark = null,
    DiagnosisSparkline? DiagnosisExposureSpark = null,
    bool DiagnosisOnlyIssues = false,
    bool DiagnosisRemoteFailed = false,
    string? DiagnosisFailureMessage = null);
