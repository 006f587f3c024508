/*
 * Unknown is 0, so a missing verdict needs no explicit assignment.
 */
namespace Mivarel.Presentation;

/// <summary>大盘中期风控判定状态；结论缺失时为 Unknown。</summary>
public enum TrendDeRiskState
{
    Unknown,
    Normal,
    DeRisk
}
