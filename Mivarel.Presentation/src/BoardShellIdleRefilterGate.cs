/*
 * Decides whether the idle path needs to refilter the board, based on a dirty flag and two
 * fingerprints.
 */
namespace Mivarel.Presentation;

/// <summary>
/// MainWindow.BoardShell：空闲/OnLoaded 补挂前的刷新判定。
/// 仅脏位未清空或指纹变化（如 NM 当轮到达回填 fundNavDay）时才调用 RefreshBoard。
/// </summary>
public static class BoardShellIdleRefilterGate
{
    public static bool NeedsRefilter(
        bool isDisplayDirty,
        string? cacheFingerprint,
        string? currentFingerprint)
    {
        // A dirty display forces a refilter whatever the fingerprints are.
        if (isDisplayDirty)
        {
            return true;
        }

        // Null fingerprints compare as empty, so null against "" counts as unchanged, and the
        // comparison is ordinal and case-sensitive.
        return !string.Equals(
            cacheFingerprint ?? string.Empty,
            currentFingerprint ?? string.Empty,
            StringComparison.Ordinal);
    }
}
