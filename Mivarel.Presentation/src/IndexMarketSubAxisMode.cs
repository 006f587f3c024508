/*
 * AutoFromZero (0) is the default; Signed and FixedRange are the other axis modes.
 */
namespace Mivarel.Presentation;

/// <summary>副图纵轴模式。</summary>
public enum IndexMarketSubAxisMode
{
    AutoFromZero,
    Signed,
    FixedRange
}
