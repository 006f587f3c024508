/*
 * Left is the only member and is also the zero value.
 */
namespace Mivarel.Presentation;

/// <summary>账户表格列的文字对齐（默认 Left）。</summary>
public enum AccountGridTextAlign
{
    Left
}
