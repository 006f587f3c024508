/*
 * Builds the change-detection key for the left statistics bar and provides the absolute-difference
 * tests used to decide when the price pulse fires.
 */
namespace Mivarel.Presentation;

/// <summary>左侧行情统计条指纹（同指数+同价+脉冲抑制判重）。</summary>
public static class IndexMarketSideStatsFingerprintPresenter
{
    /// <summary>与最后一次脉冲锚点的绝对变化（元）须 ≥ 本值才触发脉冲。</summary>
    public const double PulsePriceEpsilon = 0.01;

    public static string Build(
        string? code,
        string? displayName,
        double displayLatest,
        double prevClose,
        double displayOpen,
        double displayHigh,
        double displayLow,
        double displayVolume,
        double displayAmount,
        bool holdAtPrevClose)
    {
        // Prices are written with two decimals, so moves smaller than a rounding step leave the
        // key unchanged. The hold flag appends "preopen" or "live", so switching modes changes the
        // key even when all values stay the same.
        return string.Join(
            '|',
            code ?? string.Empty,
            displayName ?? string.Empty,
            displayLatest.ToString("0.00"),
            prevClose.ToString("0.00"),
            displayOpen.ToString("0.00"),
            displayHigh.ToString("0.00"),
            displayLow.ToString("0.00"),
            IndexMarketCrosshairPresenter.FormatVolume(displayVolume),
            IndexMarketCrosshairPresenter.FormatAmount(displayAmount),
            holdAtPrevClose
                ? "preopen"
                : "live");
    }

    /// <summary>脉冲触发与指纹判重共用的绝对差比较。</summary>
    public static bool ExceedsPulseDelta(
        double displayLatest,
        double lastPulsePrice,
        bool hasBaseline,
        double epsilon = PulsePriceEpsilon)
        => !hasBaseline || Math.Abs(displayLatest - lastPulsePrice) >= epsilon;

    /// <summary>
    /// A difference exactly equal to epsilon is "within" here, yet it exceeds in ExceedsPulseDelta,
    /// so the two tests split differently at the boundary.
    /// </summary>
    public static bool ExceedsAbsEpsilon(double a, double b, double epsilon = PulsePriceEpsilon)
        => Math.Abs(a - b) > epsilon;

    /// <summary>
    /// With a NaN operand, both this and ExceedsAbsEpsilon return false.
    /// </summary>
    public static bool WithinAbsEpsilon(double a, double b, double epsilon = PulsePriceEpsilon)
        => Math.Abs(a - b) <= epsilon;
}
