/*
 * Supplies the text and the show rule for a prompt asking the user to pick a risk tolerance. Copy
 * comes from UiMessages lookups, which the prompt presenter re-exposes unchanged. ShouldPrompt is
 * true only when tolerance is Unspecified and the page is Assets or Nav. A dropdown option pairs a
 * tolerance value with its label.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>风险偏好提示用户文案（单一 SSOT）。</summary>
public static class RiskPrefPromptCopyPresenter
{
    /// <summary>
    /// Each key falls back to the built-in Chinese text when UiMessages has no override.
    /// </summary>
    public static string PromptTitle => Mivarel.Application.Ui.UiMessages.Get("RiskPrefPromptPromptTitle", "尚未设置风险偏好");
    /// <summary>
    /// Each getter calls UiMessages.Get on every read rather than caching the text.
    /// </summary>
    public static string PromptMessage => Mivarel.Application.Ui.UiMessages.Get("RiskPrefPromptPromptMessage", "风险画像偏离与仓位建议依赖该档位，请在下方「风险类型」直接选择保守型 / 稳健型 / 激进型；选择即保存。");
    public static string PromptActionText => Mivarel.Application.Ui.UiMessages.Get("RiskPrefPromptPromptActionText", "去选择");
}

/// <summary>
/// 风险偏好提示展示规则。
/// </summary>
public static class RiskPrefPromptPresenter
{
    /// <summary>
    /// These forward to the copy class, so the prompt rules and the copy always return the same
    /// strings.
    /// </summary>
    public static string PromptTitle => RiskPrefPromptCopyPresenter.PromptTitle;
    public static string PromptMessage => RiskPrefPromptCopyPresenter.PromptMessage;
    public static string PromptActionText => RiskPrefPromptCopyPresenter.PromptActionText;

    /// <summary>
    /// 未设置风险偏好且处于指定报告页时提示。
    /// </summary>
    public static bool ShouldPrompt(ClientRiskTolerance risk, AccountReportPageKind pageKind) =>
        risk == ClientRiskTolerance.Unspecified &&
        pageKind is AccountReportPageKind.Assets or AccountReportPageKind.Nav;
}

/// <summary>风险偏好选项展示文案。</summary>
public static class RiskToleranceOptionCopyPresenter
{
    public static string PlaceholderText => Mivarel.Application.Ui.UiMessages.Get("RiskToleranceOptionPlaceholderText", "请选择风险类型");
}

/// <summary>风险偏好下拉项。</summary>
public readonly record struct RiskToleranceOption(ClientRiskTolerance Value, string Label)
{
}
