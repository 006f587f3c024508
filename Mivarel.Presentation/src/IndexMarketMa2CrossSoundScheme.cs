/*
 * Off is member 0; settings hold the member names, not their numbers.
 */
namespace Mivarel.Presentation;

/// <summary>双均线交叉提示音方案（名称存入设置字符串）。</summary>
public enum IndexMarketMa2CrossSoundScheme
{
    Off,
    Soft,
    Sharp,
    Dual
}
