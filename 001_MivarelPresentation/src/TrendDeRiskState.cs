namespace Mivarel.Presentation;

/// <summary>大盘中期风控策略的判定结果。</summary>
public enum TrendDeRiskState
{
    Unknown,
    Normal,
    DeRisk
}
