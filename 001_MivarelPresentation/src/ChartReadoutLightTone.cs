namespace Mivarel.Presentation;

/// <summary>
/// 图表读数状态灯的色调。
/// </summary>
public enum ChartReadoutLightTone
{
    Neutral,
    Positive,
    Caution,
    Negative
}
