/*
 * Pure arithmetic for the season report candidate list: the list height below a header, whether a
 * height change is big enough to apply, and clamped keyboard selection moves.
 */
namespace Mivarel.Presentation;

/// <summary>季报分析基金候选/行编辑器可视高度与键盘索引（可单测）。</summary>
public static class FundSeasonListViewportPresenter
{
    public const double HeightEpsilon = 0.5d;

    public static double ResolveRowsListHeight(double viewportHeight, double headerHeight)
    {
        return Math.Max(0d, viewportHeight - headerHeight);
    }

    public static bool NeedsHeightUpdate(double currentHeight, double nextHeight, double epsilon = HeightEpsilon)
    {
        // Non-positive target heights are never applied. A change of at most epsilon (0.5 by
        // default) counts as no change.
        return nextHeight > 0d && Math.Abs(currentHeight - nextHeight) > epsilon;
    }

    public static int MoveSelectedIndexDown(int selectedIndex, int candidateCount)
    {
        return Math.Min(selectedIndex + 1, candidateCount - 1);
    }

    public static int MoveSelectedIndexUp(int selectedIndex)
    {
        return Math.Max(selectedIndex - 1, 0);
    }

    public static int ResolveVisibleCandidateTake(int filteredCount, int maxVisible)
    {
        return Math.Min(filteredCount, maxVisible);
    }

    /// <summary>
    /// Returns -1 for an empty list. A negative selection starts from 0, so index -1 with delta 1
    /// and count 5 gives 1, and every result is clamped to 0..count-1.
    /// </summary>
    public static int MoveSelectedIndexBy(int selectedIndex, int delta, int count)
    {
        if (count <= 0) return -1;
        return Math.Clamp((selectedIndex < 0 ? 0 : selectedIndex) + delta, 0, count - 1);
    }
}
