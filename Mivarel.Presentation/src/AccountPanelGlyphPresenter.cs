/*
 * Maps a panel phase to one of three icon characters; every phase other than NoAccount and Failed
 * shares the default glyph.
 */
namespace Mivarel.Presentation;

/// <summary>禁用态面板使用的图标码位解析。</summary>
public static class AccountPanelGlyphPresenter
{
    /// <summary>按面板阶段返回 Segoe MDL2 图标字符。</summary>
    public static string GlyphFor(AccountPanelPhase phase)
    {
        return phase switch
        {
            AccountPanelPhase.NoAccount => "\uE77B",
            AccountPanelPhase.Failed => "\uE783",
            _ => "\uE7C3",
        };
    }
}
