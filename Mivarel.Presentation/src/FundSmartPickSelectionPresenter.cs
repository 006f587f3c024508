namespace Mivarel.Presentation;

/// <summary>智能选基窗口左侧选口逻辑（对齐 mivarel1-0616 PickSmart 选口节点口径）。</summary>
public static class FundSmartPickSelectionPresenter
{
    /// <summary>evt_选捷键时，将当前 tag 规范为可写入 <see cref="FundSmartPickDraft"/> 的 id。</summary>
    public static string ResolveIdOrAll(string? selectedId, string allId) =>
        string.IsNullOrWhiteSpace(selectedId) ? allId : selectedId!;

    /// <summary>branch_选捷键_click 中对 FromName 与 SelectedId 的保护。</summary>
    public static string ResolveSelectTargetId(string? id, string allId) =>
        FundSmartPickClassificationCatalog.IsAllOrEmpty(id) ? allId : id!;

    /// <summary>解析星级下限（占位节点 tag 约定为 int）。</summary>
    public static int ResolveStarThreshold(object? tag) =>
        tag is int stars ? stars : 0;
}
