/*
 * Supplies the user-facing paywall strings. Each one is looked up from UiMessages by key, with a
 * built-in Chinese default passed as the second argument. Every property calls UiMessages.Get on
 * each access rather than caching the text.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class UserEntitlementCopyPresenter
{
    public static string PromptTitle => UiMessages.Get(
        "UserEntitlementPromptTitle",
        "付费功能");

    public static string MarketTrend => UiMessages.Get(
        "UserEntitlementMarketTrend",
        "趋势仅限付费用户使用。");

    public static string AccountDiagnosis => UiMessages.Get(
        "UserEntitlementAccountDiagnosis",
        "账户诊断仅限付费用户使用。");

    public static string AccountMulti => UiMessages.Get(
        "UserEntitlementAccountMulti",
        "免费版只能使用默认账户。切换、新建和删除账户仅限付费用户。");

    public static string IndexAiReadout => UiMessages.Get(
        "UserEntitlementIndexAiReadout",
        "AI读图仅限付费用户使用。");

    public static string RiskPortfolio => UiMessages.Get(
        "UserEntitlementRiskPortfolio",
        "组合推荐仅限付费用户使用。");

    public static string Generic => UiMessages.Get(
        "UserEntitlementGeneric",
        "本功能仅限付费用户使用。");

    /// <summary>
    /// The looked-up template takes the date text as {0}. Formatting uses the invariant culture, so
    /// ymd is inserted exactly as given.
    /// </summary>
    public static string FormatExpirySuffix(string ymd)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("UserEntitlementFormatExpirySuffix", "会员有效期至 {0}。"),
            ymd);

    public static string ExpiredSuffix => UiMessages.Get(
        "UserEntitlementExpiredSuffix",
        "您的会员已过期。");
}
