/*
 * Three node kinds numbered 0 to 2, with Tab as the default.
 */
namespace Mivarel.Presentation;

/// <summary>账户工作台工具栏树的节点类型。</summary>
public enum AccountWorkbenchToolbarNodeKind
{
    Tab,
    DropDown,
    Separator
}
