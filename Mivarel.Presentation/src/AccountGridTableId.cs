/*
 * Five tables numbered 0 to 4, with Holdings as the default.
 */
namespace Mivarel.Presentation;

/// <summary>账户表格列集合所属的表。</summary>
public enum AccountGridTableId
{
    Holdings,
    Deal,
    Money,
    Valuation,
    Interval
}
