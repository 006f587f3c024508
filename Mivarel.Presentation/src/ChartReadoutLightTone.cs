/*
 * Four tones numbered 0 to 3, with Neutral as the default.
 */
namespace Mivarel.Presentation;

/// <summary>图表读数指示灯色调。</summary>
public enum ChartReadoutLightTone
{
    Neutral,
    Positive,
    Caution,
    Negative
}
