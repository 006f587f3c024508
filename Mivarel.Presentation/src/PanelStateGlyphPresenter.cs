/*
 * Maps a panel phase to one of three glyph strings; Empty and NoData share a glyph, and every
 * other phase falls back to the loading glyph.
 */
namespace Mivarel.Presentation;

public static class PanelStateGlyphPresenter
{
    public const string FailedGlyph = "\uE783";

    public const string EmptyGlyph = "\uE7C3";

    public const string LoadingGlyph = "\uE77B";

    public static string Resolve(PanelStateGlyphPhase phase)
        => phase switch
        {
            PanelStateGlyphPhase.Failed => FailedGlyph,
            PanelStateGlyphPhase.Empty => EmptyGlyph,
            PanelStateGlyphPhase.NoData => EmptyGlyph,
            _ => LoadingGlyph,
        };
}
