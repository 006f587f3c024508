namespace Mivarel.Presentation;

/// <summary>
/// L1 toolbar pointer 生命周期决策（新增）。入参：生命周期事件名 + 是否匹配当前按压
/// 指针。只表达”是否清 pointerId / 是否清 toolbarRaisedLongPressGate”——状态留在
/// <c>ToolbarNavDiag</c> 静态域与两个 FrameworkElement 回调的局部自动属性里，本 presenter 无状态、纯函数。
/// </summary>
public static class ToolbarPointerLifecyclePresenter
{
    /// <summary>
    /// 单次决策产出：<see cref="ClearPointerId"/> 表达是否清 <c>ToolbarNavDiag.toolbarPressedPointerId</c>
    /// （对齐原 <c>ClearToolbarPressedPointer</c>）；<see cref="ClearToolbarRaisedGate"/> 表达是否清
    /// <c>ToolbarNavDiag.toolbarRaisedLongPressGate</c>。
    /// </summary>
    public readonly record struct Decision(bool ClearPointerId, bool ClearToolbarRaisedGate);

    /// <summary>
    /// 原 <c>OnToolbarPointerLifecycle</c> 的决策体：(1) 非 pressed 指针 / 未匹配：不动；
    /// (2) <c>"released"</c>（POINTERUP）：pointerId 与 gate 均不清；
    /// (3) 其他事件（如 <c>"lost"</c> / <c>"cancelled"</c>）：pointerId + gate 双清。
    /// 字符串相等仍用 <c>string.Equals(eventName, "released", StringComparison.Ordinal)</c>（对齐原码）。
    /// </summary>
    public static Decision OnLifecycle(string eventName, bool matchesPress)
    {
        // Events from a pointer other than the pressed one leave all state untouched. This way a
        // second pointer cannot cancel an active press.
        if (!matchesPress)
        {
            return new(false, false);
        }

        // The comparison is ordinal and case-sensitive, so "Released" falls through to the clear
        // branch.
        if (string.Equals(eventName, "released", System.StringComparison.Ordinal))
        {
            return new(false, false);
        }

        // Any other event name, including an empty one, clears both the pointer id and the gate.
        return new(true, true);
    }
}
