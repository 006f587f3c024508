namespace Mivarel.Presentation;

/// <summary>
/// Pointer snapshot while scrubbing the trend chart: last X and crosshair Y. Hover-index hydration
/// itself stays on the overlay host so this type remains a pure Presenter-owned value holder.
/// </summary>
public sealed class FundDetailTrendHoverPointerState
{
    /// <summary>
    /// NaN stands for "no value"; the Has flags test for it.
    /// </summary>
    public double CrosshairY { get; private set; } = double.NaN;

    public double PointerX { get; private set; } = double.NaN;

    public bool HasCrosshairY => !double.IsNaN(CrosshairY);

    public bool HasPointerX => !double.IsNaN(PointerX);

    public void Set(double pointerX, double crosshairY)
    {
        PointerX = pointerX;
        CrosshairY = crosshairY;
    }

    public void Clear()
    {
        PointerX = double.NaN;
        CrosshairY = double.NaN;
    }
}
