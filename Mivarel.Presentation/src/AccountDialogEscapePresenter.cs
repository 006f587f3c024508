namespace Mivarel.Presentation;

/// <summary>
/// Esc 关闭当前澄清 <see cref="Window"/> 时使用 <see cref="Window.DialogResult"/>=false，而不能用 <see cref="Window.Close"/>：
/// 否则 <c>ShowDialog</c> 返回 <c>null</c>，调用方多按「非 true（取消）」分支，会误触发刷新且无法区分「关闭」与 OK。
/// </summary>
public static class AccountDialogEscapePresenter
{
    /// <summary>
    /// 27 is the Windows virtual-key code for Escape; every other key returns false.
    /// </summary>
    public static bool ShouldCloseOnVirtualKey(int virtualKeyCode) => virtualKeyCode == 27;
}
