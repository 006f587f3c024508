/*
 * Supplies captions for the splice-selection fund-pool tree and its preview hint. Each property
 * passes a message key and built-in Chinese text to UiMessages.Get on every read instead of
 * caching the result.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>「拼接选基-选择基金池源」树节点与预览区文案（mivarel1-0616 源码字面对齐）。</summary>
public static class FundSpliceSelectTreeCopyPresenter
{
    public static string AllFundsRoot =>
        UiMessages.Get("FundSpliceSelectTreeAllFundsRoot", "所有基金");

    public static string MarketIndexRoot =>
        UiMessages.Get("FundSpliceSelectTreeMarketIndexRoot", "大盘指数");

    public static string AllFundsPreviewHint =>
        UiMessages.Get("FundSpliceSelectTreeAllFundsPreviewHint", """……仅预览前20只，请用下方键盘宝搜索添加""");
}
