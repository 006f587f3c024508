/*
 * Integer point, rectangle and four-region layout types. A rectangle's Width and Height clamp to
 * zero when its edges are inverted.
 */
namespace Mivarel.Presentation;

using System.Linq;

public readonly record struct MfcPoint(int X, int Y);

public readonly record struct MfcRect(int Left, int Top, int Right, int Bottom)
{
    public int Width => Math.Max(0, Right - Left);

    public int Height => Math.Max(0, Bottom - Top);
}

public sealed record MfcFundTrendChartLayout(
    MfcRect Bounds,
    MfcRect TopPlot,
    MfcRect BottomPlot,
    MfcRect XAxis);
