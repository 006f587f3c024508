/*
 * Supplies localized section names, legacy aliases and hint keywords, each read through
 * UiMessages.Get with a key and a Chinese literal. The section presenter turns a free tab text
 * into one canonical section name, classifies hint messages into severities by keyword
 * containment, and exposes the ordered section list; route lookup is handed to
 * AccountWorkbenchRoutePresenter. PageTabTexts and Sections copy the texts once, when the type is
 * initialized, whereas ResolveSelectedSection and MapHintSeverity read the properties on every
 * call. If UiMessages.Get later returns different text, the two sides can therefore disagree.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Every property calls UiMessages.Get on each read, so the values are not cached here.
/// </summary>
public static class AccountWorkbenchSectionCopyPresenter
{
    public static string SectionOverview => UiMessages.Get("AcctWbSecSectionOverview", "概况");

    public static string SectionHoldings => UiMessages.Get("AcctWbSecSectionHoldings", "持仓");

    public static string SectionTrade => UiMessages.Get("AcctWbSecSectionTrade", "交易");

    public static string SectionCash => UiMessages.Get("AcctWbSecSectionCash", "资金");

    public static string SectionValuation => UiMessages.Get("AcctWbSecSectionValuation", "估值");

    public static string SectionPeriod => UiMessages.Get("AcctWbSecSectionPeriod", "区间");

    public static string SectionCurve => UiMessages.Get("AcctWbSecSectionCurve", "曲线");

    public static string SectionDiagnosis => UiMessages.Get("AcctWbSecSectionDiagnosis", "诊断");

    public static string SectionManage => UiMessages.Get("AcctWbSecSectionManage", "管理");

    // WinForms 历史别名（与 AccountWorkbenchPresenter Section* 文案一致）
    public static string AliasAccountOverview => UiMessages.Get("AcctWbSecAliasAccountOverview", "账户概况");

    public static string AliasAccountManage => UiMessages.Get("AcctWbSecAliasAccountManage", "账户管理");

    public static string AliasAccountCenter => UiMessages.Get("AcctWbSecAliasAccountCenter", "账户中心");

    public static string AliasAssetsPage => UiMessages.Get("AcctWbSecAliasAssetsPage", "资产页");

    /// <summary>
    /// MapHintSeverity matches these words as substrings anywhere in a message, not as whole
    /// messages.
    /// </summary>
    public static string HintFail => UiMessages.Get("AcctWbSecHintFail", "失败");
    public static string HintError => UiMessages.Get("AcctWbSecHintError", "错误");
    public static string HintUnable => UiMessages.Get("AcctWbSecHintUnable", "无法");
    public static string HintPleaseFirst => UiMessages.Get("AcctWbSecHintPleaseFirst", "请先");
    public static string HintNotYet => UiMessages.Get("AcctWbSecHintNotYet", "尚未");
    public static string HintWarn => UiMessages.Get("AcctWbSecHintWarn", "警告");
    public static string HintSuccess => UiMessages.Get("AcctWbSecHintSuccess", "成功");
    public static string HintReady => UiMessages.Get("AcctWbSecHintReady", "已就绪");
    public static string HintWritten => UiMessages.Get("AcctWbSecHintWritten", "已写入");
    public static string HintUpdated => UiMessages.Get("AcctWbSecHintUpdated", "已更新");
}

/// <summary>服务化宿主对照 WinForms <c>AccountWorkbenchSectionPresenter</c>：尊重删除后的标签序列。</summary>
public static class AccountWorkbenchSectionPresenter
{
    /// <summary>
    /// Exact ordinal match with no trimming, unlike ResolveSelectedSection. For example, "持仓" with
    /// a trailing space is not a page tab. Manage counts as a page tab even though Sections leaves
    /// it out.
    /// </summary>
    public static bool IsPageTab(string? text) =>
        text is not null && PageTabTexts.Contains(text);

    /// <summary>
    /// Filled from the copy properties once, at type initialization.
    /// </summary>
    static readonly HashSet<string> PageTabTexts = new(StringComparer.Ordinal)
    {
        AccountWorkbenchSectionCopyPresenter.SectionManage,
        AccountWorkbenchSectionCopyPresenter.SectionOverview,
        AccountWorkbenchSectionCopyPresenter.SectionHoldings,
        AccountWorkbenchSectionCopyPresenter.SectionTrade,
        AccountWorkbenchSectionCopyPresenter.SectionCash,
        AccountWorkbenchSectionCopyPresenter.SectionValuation,
        AccountWorkbenchSectionCopyPresenter.SectionPeriod,
        AccountWorkbenchSectionCopyPresenter.SectionCurve,
        AccountWorkbenchSectionCopyPresenter.SectionDiagnosis
    };

    /// <summary>
    /// Checks run from top to bottom and the first match wins, so if two copy texts were equal, the
    /// earlier section would take both. Each canonical name maps to itself. Legacy aliases and
    /// page-kind titles map to their section: "账户中心" becomes Manage, and the history-holdings tab
    /// becomes Holdings. Any text that matches nothing falls back to Overview rather than failing.
    /// </summary>
    public static string ResolveSelectedSection(string? targetTab)
    {
        // Null is treated like empty text, and surrounding whitespace is dropped before comparing,
        // so " 交易 " resolves to Trade.
        var trimmed = (targetTab ?? string.Empty).Trim();
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionOverview
            || trimmed == AccountWorkbenchSectionCopyPresenter.AliasAccountOverview)
            return AccountWorkbenchSectionCopyPresenter.SectionOverview;
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionManage
            || trimmed == AccountWorkbenchSectionCopyPresenter.AliasAccountManage
            || trimmed == AccountWorkbenchSectionCopyPresenter.AliasAccountCenter)
            return AccountWorkbenchSectionCopyPresenter.SectionManage;
        // Holdings has the widest alias set: the assets title, the assets-page alias and both
        // history tab texts all land here.
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionHoldings
            || trimmed == AccountWorkbenchPageKindCopyPresenter.AssetsTitleHoldings
            || trimmed == AccountWorkbenchSectionCopyPresenter.AliasAssetsPage
            || trimmed == AccountWorkbenchPageKindCopyPresenter.TabHistoryHoldings
            || trimmed == AccountWorkbenchPageKindCopyPresenter.TabHistoryShort)
            return AccountWorkbenchSectionCopyPresenter.SectionHoldings;
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionTrade
            || trimmed == AccountWorkbenchPageKindCopyPresenter.TabTradeFlow)
            return AccountWorkbenchSectionCopyPresenter.SectionTrade;
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionCash
            || trimmed == AccountWorkbenchPageKindCopyPresenter.TabCashFlow)
            return AccountWorkbenchSectionCopyPresenter.SectionCash;
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionValuation
            || trimmed == AccountWorkbenchPageKindCopyPresenter.ReportTitleValuation)
            return AccountWorkbenchSectionCopyPresenter.SectionValuation;
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionPeriod
            || trimmed == AccountWorkbenchPageKindCopyPresenter.TabPeriodFull)
            return AccountWorkbenchSectionCopyPresenter.SectionPeriod;
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionCurve
            || trimmed == AccountWorkbenchPageKindCopyPresenter.TabCurveFull)
            return AccountWorkbenchSectionCopyPresenter.SectionCurve;
        if (trimmed == AccountWorkbenchSectionCopyPresenter.SectionDiagnosis
            || trimmed == AccountWorkbenchPageKindCopyPresenter.TabDiagnosisFull)
            return AccountWorkbenchSectionCopyPresenter.SectionDiagnosis;
        return AccountWorkbenchSectionCopyPresenter.SectionOverview;
    }

    /// <summary>
    /// Pure delegation that adds no section normalization; pass a resolved section if aliases must
    /// be handled.
    /// </summary>
    public static AccountWorkbenchRoute ResolveRoute(string? sectionText)
        => AccountWorkbenchRoutePresenter.Resolve(sectionText);

    /// <summary>对齐 WinForms 消息色意图，不绑定平台颜色。</summary>
    public static AccountWorkbenchHintSeverity MapHintSeverity(string? hintText)
    {
        // Severities are tested in the order Error, Warning, Success, so mixed text takes the
        // first group that matches: "写入失败" contains both "写入" and "失败" and yields Error, while
        // "已写入" yields Success. Matching is ordinal substring containment.
        var trimmed = (hintText ?? string.Empty).Trim();
        // Null, empty and whitespace-only hints return Informational without any keyword scan.
        if (trimmed.Length == 0)
            return AccountWorkbenchHintSeverity.Informational;
        if (trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintFail, StringComparison.Ordinal)
            || trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintError, StringComparison.Ordinal)
            || trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintUnable, StringComparison.Ordinal))
        {
            return AccountWorkbenchHintSeverity.Error;
        }
        if (trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintPleaseFirst, StringComparison.Ordinal)
            || trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintNotYet, StringComparison.Ordinal)
            || trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintWarn, StringComparison.Ordinal))
        {
            return AccountWorkbenchHintSeverity.Warning;
        }
        if (trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintSuccess, StringComparison.Ordinal)
            || trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintReady, StringComparison.Ordinal)
            || trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintWritten, StringComparison.Ordinal)
            || trimmed.Contains(AccountWorkbenchSectionCopyPresenter.HintUpdated, StringComparison.Ordinal))
        {
            return AccountWorkbenchHintSeverity.Success;
        }
        // Any text that contains none of the keywords is Informational.
        return AccountWorkbenchHintSeverity.Informational;
    }

    /// <summary>
    /// Fixed order of eight sections, starting with Overview. Manage is not in the list, although
    /// ResolveSelectedSection can return it. The list is captured at type initialization.
    /// </summary>
    public static IReadOnlyList<string> Sections { get; } =
    [
        AccountWorkbenchSectionCopyPresenter.SectionOverview,
        AccountWorkbenchSectionCopyPresenter.SectionHoldings,
        AccountWorkbenchSectionCopyPresenter.SectionTrade,
        AccountWorkbenchSectionCopyPresenter.SectionCash,
        AccountWorkbenchSectionCopyPresenter.SectionValuation,
        AccountWorkbenchSectionCopyPresenter.SectionPeriod,
        AccountWorkbenchSectionCopyPresenter.SectionCurve,
        AccountWorkbenchSectionCopyPresenter.SectionDiagnosis
    ];
}
