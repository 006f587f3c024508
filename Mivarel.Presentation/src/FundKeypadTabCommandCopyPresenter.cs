/*
 * Supplies localized keypad command labels and status texts, each requested by key with a default
 * text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundKeypadTabCommandCopyPresenter
{
    public static string Listed => UiMessages.Get("FundKeypadTabCommandListed", "场内");
    public static string Index => UiMessages.Get("FundKeypadTabCommandIndex", "指数");
    public static string IndexEmpty => UiMessages.Get("FundKeypadTabCommandIndexEmpty", "键盘宝：索引为空，请稍后重试。");
    public static string CatalogNotReady => UiMessages.Get("FundKeypadTabCommandCatalogNotReady", "键盘宝：基金目录尚未就绪。");

    /// <summary>
    /// The label is re-read on each call. For example, code 510300 yields the Listed label, a
    /// full-width colon and 510300.
    /// </summary>
    public static string FormatListedCode(string code) => $"{Listed}：{code}";

    public static string FormatIndexCode(string code) => $"{Index}：{code}";
}
