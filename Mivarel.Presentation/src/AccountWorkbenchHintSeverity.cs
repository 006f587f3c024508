/*
 * Four levels numbered 0 to 3, with Informational as the default.
 */
namespace Mivarel.Presentation;

/// <summary>从账户工作台提示文字解析出的严重程度。</summary>
public enum AccountWorkbenchHintSeverity
{
    Informational,
    Success,
    Warning,
    Error
}
