/*
 * Holds the mutable cross settings: an on/off switch, a sound scheme, and a fast and a slow leg.
 * Each leg carries a period, the SMA/EMA choice, visibility and drawing style. Clone builds a new
 * state with newly built legs, so editing the copy's legs leaves the original's untouched.
 */
namespace Mivarel.Presentation;

/// <summary>2MA 交叉开关、提示音与快慢两条均线配置。</summary>
public sealed class IndexMarketMa2CrossState
{
    public bool Enabled { get; set; }

    public IndexMarketMa2CrossSoundScheme SoundScheme { get; set; } = IndexMarketMa2CrossSoundScheme.Soft;

    public IndexMarketMa2CrossLeg Fast { get; set; } = new();

    public IndexMarketMa2CrossLeg Slow { get; set; } = new();

    public IndexMarketMa2CrossState Clone() => new()
    {
        Enabled = Enabled,
        SoundScheme = SoundScheme,
        Fast = Fast.Clone(),
        Slow = Slow.Clone()
    };
}

/// <summary>单条均线：周期、SMA/EMA、可见性与绘制样式。</summary>
public sealed class IndexMarketMa2CrossLeg
{
    public int Period { get; set; }

    public bool UseEma { get; set; }

    public bool Visible { get; set; }

    public int ColorIndex { get; set; }

    public int LineStyle { get; set; }

    /// <summary>
    /// Width and opacity start at 1, while the other leg fields start at zero or false.
    /// </summary>
    public double LineWidth { get; set; } = 1;

    public double Opacity { get; set; } = 1;

    public IndexMarketMa2CrossLeg Clone() => new()
    {
        Period = Period,
        UseEma = UseEma,
        Visible = Visible,
        ColorIndex = ColorIndex,
        LineWidth = LineWidth,
        Opacity = Opacity,
        LineStyle = LineStyle
    };
}
