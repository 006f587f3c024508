/*
 * Three formats; Volume (0) is the default, and Signed2 and Plain0 are the others.
 */
namespace Mivarel.Presentation;

/// <summary>副图轴与图例数值格式。</summary>
public enum IndexMarketSubValueFormat
{
    Volume,
    Signed2,
    Plain0
}
