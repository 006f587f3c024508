/*
 * Three directions; any unset field of this type reads as Flat.
 */
namespace Mivarel.Presentation;

/// <summary>最新报价相对参考价的方向；Flat（无变化）为默认值。</summary>
public enum QuoteTickDirection
{
    Flat,
    Up,
    Down
}
