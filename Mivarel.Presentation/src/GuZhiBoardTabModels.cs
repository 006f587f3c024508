/*
 * Records for a row's board tab and theme keys, and for selectable tab entries with a label, a
 * count and a theme-group flag.
 */
namespace Mivarel.Presentation;

/// <summary>校准表业务分类 Tab 的键与展示文案</summary>
public sealed record GuZhiBoardKeys(string BoardTabKey, string BoardThemeKey);

/// <summary>校准表可选业务分类</summary>
public sealed record GuZhiBoardTabDefinition(
    string Key,
    string Label,
    int Count = 0,
    bool IsThemeGroup = false)
{
    public string DisplayText => Label;
}
