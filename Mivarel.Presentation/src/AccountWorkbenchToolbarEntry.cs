/*
 * Represents one flat toolbar entry with value equality. The factories guarantee that items are
 * never separators and that separators carry empty text and target.
 */
namespace Mivarel.Presentation;

/// <summary>工作台工具栏条目；<see cref="IsSeparator"/> 时 <see cref="TargetTab"/> 为空。</summary>
public sealed record AccountWorkbenchToolbarEntry(string Text, string TargetTab, bool IsSeparator)
{
    public static AccountWorkbenchToolbarEntry Item(string text, string targetTab) =>
        new(text, targetTab, false);

    public static AccountWorkbenchToolbarEntry Separator() =>
        new(string.Empty, string.Empty, true);
}
