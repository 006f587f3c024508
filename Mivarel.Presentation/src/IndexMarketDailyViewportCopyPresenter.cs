using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 指数市场日线视窗范围的 UI 文案。对应 WinUI: <c>IndexMarketPage.xaml.cs</c> 中
/// <c>OnDailyViewportChanged</c> 的 <c>日K 视窗 X-Y/N</c> 与 <c>VIEWPORT_EMPTY</c>。
/// </summary>
public static class IndexMarketDailyViewportCopyPresenter
{
    /// <summary>视窗为空时的占位文案。</summary>
    public static string Empty => UiMessages.Get("IndexMarketDailyViewportEmpty", "日K 视窗 0/0");

    /// <summary>
    /// 按 1-based 起始行、末行、总数格式化视窗原始索引的范围文案。
    /// </summary>
    public static string FormatRange(int startOneBased, int end, int totalCount) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("IndexMarketDailyViewportFormatRange", "日K 视窗 {0}-{1}/{2}"),
            startOneBased,
            end,
            totalCount);
}
