/*
 * Picks the header and source captions for the board chrome after a handoff. The Latest section
 * gets the latest pair, Money gets the money pair, and any other section gets null.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 净值榜单 handoff 更新日期/源栏文案决策（纯函数）：随 <see cref="LegacyBoardSection"/> 选用
/// 「净值」或「货币」族列标题；其它板块返回 null，由调用方保持设计器占位。
/// </summary>
public sealed class HandoffChromeCaption
{
    public HandoffChromeCaption(string headerText, string sourceText)
    {
        // Null arguments become empty strings, so a returned caption never holds null text.
        HeaderText = headerText ?? string.Empty;
        SourceText = sourceText ?? string.Empty;
    }

    public string HeaderText { get; }
    public string SourceText { get; }
}

public static class HandoffChromeCaptionPresenter
{
    public static HandoffChromeCaption TryResolve(
        LegacyBoardSection currentSection,
        string latestHeader,
        string latestSourceText,
        string moneyHeader,
        string moneySourceText)
    {
        // Sections are checked in order, Latest before Money; anything unmatched falls through to
        // null.
        if (currentSection == LegacyBoardSection.Latest)
        {
            return new HandoffChromeCaption(latestHeader, latestSourceText);
        }

        if (currentSection == LegacyBoardSection.Money)
        {
            return new HandoffChromeCaption(moneyHeader, moneySourceText);
        }

        return null;
    }
}
