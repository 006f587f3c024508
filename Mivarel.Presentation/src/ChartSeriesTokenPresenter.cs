namespace Mivarel.Presentation;

/// <summary>
/// Colour-cycle index for chart series strokes, cross-hair dots, and legends.
/// </summary>
public static class ChartSeriesTokenPresenter
{
    public static int SafeIndex(int index, int tokenCount)
    {
        if (tokenCount <= 0)
        {
            return 0;
        }

        // Negative indices map to the first token rather than a negative remainder.
        return index >= 0 ? index % tokenCount : 0;
    }
}
