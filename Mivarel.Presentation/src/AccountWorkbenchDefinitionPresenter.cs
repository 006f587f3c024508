/*
 * Defines the workbench toolbar once as a fixed node list: the manage tab, a separator, eight
 * section tabs, a separator and ten action tabs. It derives a flat entry list from those nodes and
 * keeps a separate ten-entry transaction action menu alongside. All three arrays are built in
 * static field initializers, so their texts are captured from UiMessages when the type is first
 * initialized and do not follow later message changes. Callers receive the cached arrays
 * themselves, typed as read-only lists.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 工具栏层级与「交易操作」菜单同源定义。
/// <para>
/// <see cref="BuildToolbarNodes"/> 返回层级节点（<see cref="AccountWorkbenchToolbarNodeKind"/>）；
/// <see cref="BuildToolbarLayout"/> 返回展平后的可见条目。
/// 交易动作菜单见 <see cref="TransactionActions"/> / <see cref="AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShareMenuLabel"/>。
/// </para>
/// </summary>
public static class AccountWorkbenchDefinitionPresenter
{
    /// <summary>
    /// Each action's text doubles as its target tab, mirroring the action nodes in LayoutNodes. The
    /// array order is the menu order.
    /// </summary>
    private static readonly AccountWorkbenchToolbarEntry[] TransactionActions =
    {
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe, AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionPurchase, AccountWorkbenchDefinitionCopyPresenter.ActionPurchase),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionRedeem, AccountWorkbenchDefinitionCopyPresenter.ActionRedeem),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionConvert, AccountWorkbenchDefinitionCopyPresenter.ActionConvert),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionSip, AccountWorkbenchDefinitionCopyPresenter.ActionSip),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionDividend, AccountWorkbenchDefinitionCopyPresenter.ActionDividend),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionSplit, AccountWorkbenchDefinitionCopyPresenter.ActionSplit),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare, AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionDeposit, AccountWorkbenchDefinitionCopyPresenter.ActionDeposit),
        AccountWorkbenchToolbarEntry.Item(AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw, AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw),
    };

    /// <summary>
    /// A null items argument becomes an empty array, so Flatten and consumers can enumerate Items
    /// without null checks.
    /// </summary>
    private static AccountWorkbenchToolbarNode Node(
        string text,
        string targetTab,
        AccountWorkbenchToolbarNodeKind kind,
        IReadOnlyList<AccountWorkbenchToolbarEntry>? items = null)
        => new(text, targetTab, kind, items ?? Array.Empty<AccountWorkbenchToolbarEntry>());

    /// <summary>
    /// Separator nodes carry empty text and target and no items. Flatten turns each one into a
    /// separator entry rather than an item.
    /// </summary>
    private static AccountWorkbenchToolbarNode Sep()
        => new(string.Empty, string.Empty, AccountWorkbenchToolbarNodeKind.Separator, Array.Empty<AccountWorkbenchToolbarEntry>());

    /// <summary>
    /// Section tabs target alias or page-kind titles, not their own label, so the shown text and
    /// the opened tab can differ. Action tabs use the action text for both. No DropDown node
    /// appears, so flattening yields one entry per node: 1 + 1 + 8 + 1 + 10 = 21 entries.
    /// </summary>
    private static readonly AccountWorkbenchToolbarNode[] LayoutNodes =
    {
        Node(AccountWorkbenchSectionCopyPresenter.SectionManage, AccountWorkbenchSectionCopyPresenter.AliasAccountManage, AccountWorkbenchToolbarNodeKind.Tab),
        Sep(),
        Node(AccountWorkbenchSectionCopyPresenter.SectionOverview, AccountWorkbenchSectionCopyPresenter.AliasAccountOverview, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchSectionCopyPresenter.SectionHoldings, AccountWorkbenchPageKindCopyPresenter.AssetsTitleHoldings, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchSectionCopyPresenter.SectionTrade, AccountWorkbenchPageKindCopyPresenter.TabTradeFlow, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchSectionCopyPresenter.SectionCash, AccountWorkbenchPageKindCopyPresenter.TabCashFlow, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchSectionCopyPresenter.SectionValuation, AccountWorkbenchPageKindCopyPresenter.ReportTitleValuation, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchSectionCopyPresenter.SectionPeriod, AccountWorkbenchPageKindCopyPresenter.TabPeriodFull, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchSectionCopyPresenter.SectionCurve, AccountWorkbenchPageKindCopyPresenter.TabCurveFull, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchSectionCopyPresenter.SectionDiagnosis, AccountWorkbenchPageKindCopyPresenter.TabDiagnosisFull, AccountWorkbenchToolbarNodeKind.Tab),
        Sep(),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe, AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionPurchase, AccountWorkbenchDefinitionCopyPresenter.ActionPurchase, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionRedeem, AccountWorkbenchDefinitionCopyPresenter.ActionRedeem, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionConvert, AccountWorkbenchDefinitionCopyPresenter.ActionConvert, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionSip, AccountWorkbenchDefinitionCopyPresenter.ActionSip, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionDividend, AccountWorkbenchDefinitionCopyPresenter.ActionDividend, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionSplit, AccountWorkbenchDefinitionCopyPresenter.ActionSplit, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare, AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionDeposit, AccountWorkbenchDefinitionCopyPresenter.ActionDeposit, AccountWorkbenchToolbarNodeKind.Tab),
        Node(AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw, AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw, AccountWorkbenchToolbarNodeKind.Tab),
    };

    /// <summary>
    /// This line must stay below LayoutNodes because static initializers run in textual order. If
    /// it were placed above, Flatten would receive null and the type initialization would fail on
    /// nodes.Count.
    /// </summary>
    private static readonly AccountWorkbenchToolbarEntry[] FlattenedLayout = Flatten(LayoutNodes);

    /// <summary>取得可见工具栏条目序列。</summary>
    public static IReadOnlyList<AccountWorkbenchToolbarEntry> BuildToolbarLayout() => FlattenedLayout;

    /// <summary>取得工具栏层级节点。</summary>
    public static IReadOnlyList<AccountWorkbenchToolbarNode> BuildToolbarNodes() => LayoutNodes;

    /// <summary>交易动作菜单条目。</summary>
    public static IReadOnlyList<AccountWorkbenchToolbarEntry> BuildTransactionActions() => TransactionActions;

    /// <summary>交易动作菜单条目显示文本：「货币份额」使用「更新货币基金份额」长标签。</summary>
    public static string TransactionActionMenuLabel(AccountWorkbenchToolbarEntry entry)
    {
        ArgumentNullException.ThrowIfNull(entry);

        // The comparison uses resolved text, so any entry whose text equals the money-share action
        // gets the long label, including a flattened toolbar entry. Every other text passes
        // through unchanged: with the defaults, 货币份额 becomes 更新货币基金份额 and 赎回 stays 赎回.
        return entry.Text == AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare
            ? AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShareMenuLabel
            : entry.Text;
    }

    /// <summary>
    /// 展平层级节点为可见条目（<see cref="AccountWorkbenchToolbarNodeKind.DropDown"/> 的 <see cref="AccountWorkbenchToolbarNode.Items"/> 平铺）。
    /// </summary>
    private static AccountWorkbenchToolbarEntry[] Flatten(IReadOnlyList<AccountWorkbenchToolbarNode> nodes)
    {
        // Capacity equals the node count, which is exact unless a DropDown expands into several
        // entries.
        var list = new List<AccountWorkbenchToolbarEntry>(nodes.Count);
        foreach (var node in nodes)
        {
            switch (node.Kind)
            {
                // A DropDown contributes only its children; the node's own text and target tab are
                // dropped.
                case AccountWorkbenchToolbarNodeKind.DropDown:
                    list.AddRange(node.Items);
                    break;
                // Each separator node becomes a fresh separator entry. Because records compare by
                // value, all separator entries are equal to one another.
                case AccountWorkbenchToolbarNodeKind.Separator:
                    list.Add(AccountWorkbenchToolbarEntry.Separator());
                    break;
                // Tab nodes, and any kind not handled above, become a single item carrying the
                // node's text and target tab.
                default:
                    list.Add(AccountWorkbenchToolbarEntry.Item(node.Text, node.TargetTab));
                    break;
            }
        }
        return list.ToArray();
    }
}
