/*
 * Remembers the size the grid was last built for. A value of -1 in either dimension marks the
 * cache as empty, and Invalidate restores that state.
 */
namespace Mivarel.Presentation;

public sealed class FundDetailTrendGridCacheState
{
    public double Width { get; private set; } = -1d;

    public double Height { get; private set; } = -1d;

    public bool IsValid => Width >= 0d && Height >= 0d;

    public void Set(double width, double height)
    {
        Width = width;
        Height = height;
    }

    public void Invalidate()
    {
        Width = -1d;
        Height = -1d;
    }
}
