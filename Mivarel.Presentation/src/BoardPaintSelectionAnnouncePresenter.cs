/*
 * Builds screen-reader text for the selected board row: a one-based row position plus whichever of
 * code and name are non-blank, optionally prefixed by the viewport name. ShouldRaiseAnnounce gates
 * re-announcing on an index change.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 盘面当前行摘要格式化：供读屏时读「第 N 行，共 M 行，代码 名称」。
/// 视图端只负责 <c>AutomationProperties.HelpText</c> 落地，禁止把行格式化揉进画布渲染热路径。
/// </summary>
public static class BoardPaintSelectionAnnouncePresenter
{
    public static string FormatRowItemName(int rowIndex, int rowCount, string? code, string? name)
    {
        // An out-of-range index or an empty board yields an empty string, which FormatViewportName
        // treats as no row and returns the prefix alone.
        if (rowIndex < 0 || rowCount <= 0 || rowIndex >= rowCount)
        {
            return string.Empty;
        }

        // Zero-based index 0 is read out as row 1.
        var humanRow = rowIndex + 1;
        var trimmedCode = (code ?? string.Empty).Trim();
        var trimmedName = (name ?? string.Empty).Trim();
        if (trimmedCode.Length == 0 && trimmedName.Length == 0)
        {
            return $"第 {humanRow} 行，共 {rowCount} 行";
        }

        if (trimmedName.Length == 0)
        {
            return $"第 {humanRow} 行，共 {rowCount} 行，{trimmedCode}";
        }

        if (trimmedCode.Length == 0)
        {
            return $"第 {humanRow} 行，共 {rowCount} 行，{trimmedName}";
        }

        return $"第 {humanRow} 行，共 {rowCount} 行，{trimmedCode} {trimmedName}";
    }

    public static string FormatViewportName(string? viewportName, string? rowItemName)
    {
        var prefix = string.IsNullOrWhiteSpace(viewportName) ? "BoardPaintViewport" : viewportName.Trim();
        if (string.IsNullOrEmpty(rowItemName))
        {
            return prefix;
        }

        return prefix + "，" + rowItemName;
    }

    /// <summary>
    /// 若当前选中索引发生变化（含从无到有、换行、清空、首帧绑定）则返回 true。
    /// </summary>
    public static bool ShouldRaiseAnnounce(int previousIndex, int nextIndex) => previousIndex != nextIndex;
}
