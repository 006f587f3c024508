/*
 * Remembers a measured frame height; -1 means no measurement. Any negative value passed to Set
 * also reads as no prior.
 */
namespace Mivarel.Presentation;

public sealed class FundDetailTrendChartFrameHeightProbeState
{
    public double Height { get; private set; } = -1d;

    public bool HasPrior => Height >= 0d;

    public void Set(double height) => Height = height;

    public void Invalidate() => Height = -1d;
}
