namespace Mivarel.Presentation;

/// <summary>
/// 列表后色带切换（领涨↔实时价已物化等）：只差两次 overlay Visibility。
/// 股指整表由 <see cref="BoardSectionSameStayApplyCoordinator"/> 走 DeferredResident（与领涨/实时价相同）：
/// 展示缓存 + paint 原子交换 + 同 dispatcher 帧 overlay 持久可见（不经 last_acked 双缓冲）。
/// </summary>
public readonly record struct BoardSectionSameStayPlan(
    bool RevealOverlayWorkspace,
    bool EnqueueGuZhiSoftRefresh);
