/*
 * Holds the board's selected row codes for three lists, the last opened code with its tick stamp,
 * and a filter-initialization flag, all as plain settable state. ClearSelectionCodes wipes only
 * the three selections and keeps the last-opened record, while Clear also resets that record and
 * the flag.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Owns row-selection and double-open telemetry extracted from MainWindow.xaml.cs（ShowRowDetailAsync、双击去重、打开时间戳与四列选中码），便于单测与下一轮收窄窗口体积。
/// </summary>
public sealed class BoardSelectionState
{
    public string SelectedLatestCode { get; set; } = string.Empty;

    public string SelectedMoneyCode { get; set; } = string.Empty;

    public string SelectedGuzhiCode { get; set; } = string.Empty;

    public string LastOpenedCode { get; set; } = string.Empty;

    public long LastOpenedTicks { get; set; }

    public bool IsInitializingFilters { get; set; }

    public void RememberOpened(string code, long ticks)
    {
        // A null code is stored as empty, so this method never makes LastOpenedCode null.
        LastOpenedCode = code ?? string.Empty;
        LastOpenedTicks = ticks;
    }

    /// <summary>静默刷新镜像表前：保留下钻记录，清列表选中高亮再 BenignCleared 选行（避免 detail 重开）。</summary>
    public void ClearSelectionCodes()
    {
        SelectedLatestCode = string.Empty;
        SelectedMoneyCode = string.Empty;
        SelectedGuzhiCode = string.Empty;
    }

    public void Clear()
    {
        ClearSelectionCodes();
        LastOpenedCode = string.Empty;
        LastOpenedTicks = 0;
        IsInitializingFilters = false;
    }
}
