/*
 * Golden cross marks up, death cross marks down; Up is the default.
 */
namespace Mivarel.Presentation;

/// <summary>双均线交叉标记方向：金叉向上 / 死叉向下。</summary>
public enum IndexMarketMa2CrossMarkerKind
{
    Up,
    Down
}
