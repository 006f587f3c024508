namespace Mivarel.Presentation;

/// <summary>
/// 中期趋势降风险策略的结果。
/// </summary>
public enum TrendDeRiskState
{
    Unknown,
    Normal,
    DeRisk
}
