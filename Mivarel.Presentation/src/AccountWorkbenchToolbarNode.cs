namespace Mivarel.Presentation;

/// <summary>工作台工具栏层级节点；下拉节点的子条目见 <see cref="Items"/>。</summary>
public sealed record AccountWorkbenchToolbarNode(
    string Text,
    string TargetTab,
    AccountWorkbenchToolbarNodeKind Kind,
    IReadOnlyList<AccountWorkbenchToolbarEntry> Items);
