/*
 * Immutable snapshot of bottom-info content. Kind tells the host which payload to read: message
 * text, table headers, rows and columns, key-value items or manager cards. Each factory fills only
 * the payload for its kind and leaves the other lists empty.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>详情底部「其他信息」内容快照；WPF/WinForms 宿主渲染，不含控件类型。</summary>
public sealed record FundDetailBottomInfoContent(
    FundDetailBottomInfoContentKind Kind,
    string MessageText,
    IReadOnlyList<string> TableHeaders,
    IReadOnlyList<FundDetailBottomInfoTableRow> TableRows,
    IReadOnlyList<FundDetailBottomInfoKvItem> KvItems,
    IReadOnlyList<FundDetailBottomInfoManagerCard> ManagerCards)
{
    /// <summary>表格列定义；默认为空，由宿主决定默认列。</summary>
    public IReadOnlyList<FundDetailBottomInfoColumnDef> TableColumns { get; init; } = [];

    /// <summary>默认 <see langword="true"/>；置 <see langword="false"/> 可隐藏表头。</summary>
    public bool ShowTableHeader { get; init; } = true;

    /// <summary>概况正文。</summary>
    public static FundDetailBottomInfoContent Overview() =>
        new(FundDetailBottomInfoContentKind.Overview, string.Empty, [], [], [], []);

    /// <summary>
    /// Stores the given list as KvItems without copying or checking it. MessageText is empty and
    /// every other list is empty.
    /// </summary>
    public static FundDetailBottomInfoContent KeyValue(IReadOnlyList<FundDetailBottomInfoKvItem> items) =>
        new(FundDetailBottomInfoContentKind.KeyValue, string.Empty, [], [], items, []);

    /// <summary>
    /// Only MessageText is set; every list is empty, so a host that switches on Kind reads just the
    /// text.
    /// </summary>
    public static FundDetailBottomInfoContent Message(string message) =>
        new(FundDetailBottomInfoContentKind.Message, message, [], [], [], []);
}
