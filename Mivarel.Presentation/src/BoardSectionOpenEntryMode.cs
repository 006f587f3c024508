/*
 * Three modes numbered 0 to 2, with SectionChanged as the default.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 打开盘面分区的进入方式。
/// </summary>
public enum BoardSectionOpenEntryMode
{
    SectionChanged,
    SameSectionStay,
    SameSectionForceReload
}
