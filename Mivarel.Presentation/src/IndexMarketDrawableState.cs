using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 指数市场浏览列表绘制状态的纯 DTO：是否需要重绑定、是否需要布局修复、是否可走快速路径。
/// </summary>
/// <param name="NeedsBrowseItemsRebind">
/// 存在条目，且 <c>ItemsSource</c> 引用不一致或其计数与显示条目数不等时为 true。
/// </param>
/// <param name="NeedsLayoutRepair">
/// 计数一致、已至少展示过一次，但没有已实体化的容器 — 需要调用
/// <c>ItemsPanel.InvalidateMeasure()</c>。
/// </param>
/// <param name="IsFastPathEligible">
/// 浏览模式下计数一致且无需布局修复时为 true。
/// </param>
/// <remarks>
/// 纯且确定性：不读取 <c>Environment</c> / <c>File</c> / <c>Clock</c>，
/// 因此可在 <c>Presentation.Tests</c> 中直接对表格单元测试。
/// </remarks>
public readonly record struct IndexMarketDrawableState(
    bool NeedsBrowseItemsRebind,
    bool NeedsLayoutRepair,
    bool IsFastPathEligible)
{
    /// <summary>
    /// 将条目计数 / 绑定源 / 展示旗标 / 容器实体化等输入映射为合并 DTO，并求出每个谓词。
    /// </summary>
    /// <param name="entriesCount">当前条目计数。</param>
    /// <param name="itemsSourceMatches"><c>ReferenceEquals(presentedItemsSource, itemsSource)</c>（最新一轮绑定已应用到该控件）。</param>
    /// <param name="itemsSourceCount">展示时绑定源的计数。</param>
    /// <param name="hasBeenShown">列表是否已至少展示过一次。</param>
    /// <param name="realizedContainerCount">已实体化的子项数。</param>
    /// <param name="isBrowseMode">是否处于浏览模式（非分钟图模式）；分钟模式下快速路径始终为 false。</param>
    /// <remarks>
    /// 不变式
    /// I1 — <c>IsFastPathEligible → isBrowseMode</c>
    /// 分钟模式下的快速路径从不 eligible。
    /// 
    /// I3 — <c>NeedsLayoutRepair → hasBeenShown ∧ realized == 0 ∧ counted ∧ ¬NeedsBrowseItemsRebind</c>
    /// 布局失效不混入重绑定禁区。
    /// 
    /// I4 — <c>entries == 0 → [NeedsBrowseItemsRebind = NeedsLayoutRepair = IsFastPathEligible = false]</c>
    /// 空显示列表永远不重绑定 / 失效 / 快速路径。
    /// </remarks>
    public static IndexMarketDrawableState Evaluate(
        int entriesCount,
        bool itemsSourceMatches,
        int itemsSourceCount,
        bool hasBeenShown,
        int realizedContainerCount,
        bool isBrowseMode)
    {
        // Zero or negative entriesCount is treated as empty and forces all three flags false.
        bool hasEntries = entriesCount > 0;
        // countMatches implies hasEntries, so an empty list can never be fast-path eligible or
        // need repair.
        bool countMatches = entriesCount > 0 && itemsSourceMatches && itemsSourceCount == entriesCount;

        // 有条目时，绑定源引用不一致或计数不等即需重绑定。
        bool needsBrowseItemsRebind =
            hasEntries
            && (!itemsSourceMatches || itemsSourceCount != entriesCount);

        // 计数一致且已展示过，但没有实体化容器时需要布局修复。
        bool needsLayoutRepair =
            hasEntries
            && countMatches
            && hasBeenShown
            && realizedContainerCount == 0;

        // 快速路径：浏览模式下计数一致且无需布局修复。
        bool isFastPathEligible =
            isBrowseMode
            && countMatches
            && !needsLayoutRepair;

        // Fast path excludes minute mode and any pending repair, but may still coincide with a
        // rebind only when counts mismatch, which countMatches rules out, so fast path and rebind
        // never both hold.
        return new IndexMarketDrawableState(
            needsBrowseItemsRebind,
            needsLayoutRepair,
            isFastPathEligible);
    }
}
