/*
 * Holds fixed ARGB byte tuples for the index market panel in a dark set and a Light-prefixed set,
 * and picks between them by theme. Each Resolve method reads IsLight on every call, so a theme
 * change shows up on the next call with no reset step. ResolveStructureState chooses colors and
 * text together by structure state, taking its text from IndexMarketPanelStructureCopyPresenter.
 * Only colors with a Resolve method change with the theme: KdjD, KdjJ, BollUpper, BollLower and
 * the Structure colors have the same bytes in both themes.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class IndexMarketPanelArgbPresenter
{
    /// <summary>
    /// The properties from here down to BollLower are the dark set. Each expression-bodied property
    /// builds its tuple on every read, and those that have a Light twin are chosen through the
    /// matching Resolve method.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) FallbackTextMuted => (0xFF, 0x9A, 0xA0, 0xA6);
    public static (byte A, byte R, byte G, byte B) FallbackTabIdle => (0xFF, 0x2A, 0x2A, 0x2A);
    public static (byte A, byte R, byte G, byte B) FallbackTabActive => (0xFF, 0xC4, 0x1E, 0x3A);
    /// <summary>
    /// FallbackUp and CrosshairTipAccent hold the same bytes. Their light twins share one value
    /// with LightFallbackTabActive and LightSideQuoteUp.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) FallbackUp => (0xFF, 0xFF, 0x3B, 0x42);
    public static (byte A, byte R, byte G, byte B) FallbackDown => (0xFF, 0x00, 0xD6, 0x6B);
    /// <summary>
    /// In dark theme the side quote pair differs from FallbackUp and FallbackDown, but in light
    /// theme both pairs resolve to the same bytes.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) SideQuoteUp => (0xFF, 0xFF, 0x50, 0x50);
    public static (byte A, byte R, byte G, byte B) SideQuoteDown => (0xFF, 0x50, 0xFF, 0x50);
    public static (byte A, byte R, byte G, byte B) FallbackTextCyan => (0xFF, 0x50, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) CrosshairTipAccent => (0xFF, 0xFF, 0x3B, 0x42);

    /// <summary>图形四周数据区灰底。</summary>
    public static (byte A, byte R, byte G, byte B) BoardDataBgFallback => (0xFF, 0x1E, 0x21, 0x26);

    public static (byte A, byte R, byte G, byte B) TerminalGridLineFallback => (0xFF, 0x50, 0x58, 0x62);

    /// <summary>
    /// These names match the dark values only: in light theme ResolveSolidBlack returns all four
    /// bytes 0xFF and ResolveSolidWhite returns (0xFF, 0x1A, 0x1F, 0x26).
    /// </summary>
    public static (byte A, byte R, byte G, byte B) SolidBlack => (0xFF, 0x00, 0x00, 0x00);

    /// <summary>图形右侧报价面板底（近黑）。</summary>
    public static (byte A, byte R, byte G, byte B) SideBgFallback => (0xFF, 0x0A, 0x0A, 0x0A);
    public static (byte A, byte R, byte G, byte B) SolidWhite => (0xFF, 0xFF, 0xFF, 0xFF);
    /// <summary>
    /// This is the only dark color here with alpha below 0xFF: 0xA0 is 160 of 255. Its light twin
    /// uses 0x64, which is 100 of 255.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) OverlayDim => (0xA0, 0x00, 0x00, 0x00);

    /// <summary>
    /// Each numeric suffix equals the shared channel value: 0xB4 is 180, 0xA0 is 160, 0xC8 is 200
    /// and 0xDC is 220. The light twins do not follow that pattern.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) TextMuted180 => (0xFF, 0xB4, 0xB4, 0xB4);
    public static (byte A, byte R, byte G, byte B) TextMuted160 => (0xFF, 0xA0, 0xA0, 0xA0);
    public static (byte A, byte R, byte G, byte B) TextMuted200 => (0xFF, 0xC8, 0xC8, 0xC8);
    public static (byte A, byte R, byte G, byte B) StrokeMuted220 => (0xFF, 0xDC, 0xDC, 0xDC);
    public static (byte A, byte R, byte G, byte B) RefGray => (0xFF, 0x64, 0x64, 0x64);
    public static (byte A, byte R, byte G, byte B) KdjK => (0xFF, 0xFF, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) KdjD => (0xFF, 0xFF, 0xD6, 0x00);
    public static (byte A, byte R, byte G, byte B) KdjJ => (0xFF, 0xFF, 0x80, 0xC8);
    public static (byte A, byte R, byte G, byte B) BollUpper => (0xFF, 0xFF, 0xC8, 0x32);
    public static (byte A, byte R, byte G, byte B) BollMid => (0xFF, 0xFF, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) BollLower => (0xFF, 0x50, 0xC8, 0xFF);

    /// <summary>
    /// Light twins, several of which share bytes. LightTextMuted160, LightStrokeMuted220 and
    /// LightRefGray are all (0xFF, 0x78, 0x82, 0x91), and LightSolidWhite, LightKdjK and
    /// LightBollMid are all (0xFF, 0x1A, 0x1F, 0x26).
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightFallbackTextMuted => (0xFF, 0x5B, 0x65, 0x72);
    public static (byte A, byte R, byte G, byte B) LightFallbackTabIdle => (0xFF, 0xE2, 0xE7, 0xEE);
    public static (byte A, byte R, byte G, byte B) LightFallbackTabActive => (0xFF, 0xC6, 0x28, 0x28);
    public static (byte A, byte R, byte G, byte B) LightFallbackUp => (0xFF, 0xC6, 0x28, 0x28);
    public static (byte A, byte R, byte G, byte B) LightFallbackDown => (0xFF, 0x07, 0x75, 0x40);
    public static (byte A, byte R, byte G, byte B) LightSideQuoteUp => (0xFF, 0xC6, 0x28, 0x28);
    public static (byte A, byte R, byte G, byte B) LightSideQuoteDown => (0xFF, 0x07, 0x75, 0x40);
    public static (byte A, byte R, byte G, byte B) LightFallbackTextCyan => (0xFF, 0x00, 0x83, 0x8F);
    public static (byte A, byte R, byte G, byte B) LightCrosshairTipAccent => (0xFF, 0xC6, 0x28, 0x28);
    public static (byte A, byte R, byte G, byte B) LightBoardDataBgFallback => (0xFF, 0xFF, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) LightTerminalGridLineFallback => (0xFF, 0xD5, 0xDB, 0xE3);
    public static (byte A, byte R, byte G, byte B) LightSolidBlack => (0xFF, 0xFF, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) LightSideBgFallback => (0xFF, 0xF7, 0xF8, 0xFA);
    public static (byte A, byte R, byte G, byte B) LightSolidWhite => (0xFF, 0x1A, 0x1F, 0x26);
    public static (byte A, byte R, byte G, byte B) LightOverlayDim => (0x64, 0x00, 0x00, 0x00);
    public static (byte A, byte R, byte G, byte B) LightTextMuted180 => (0xFF, 0x5B, 0x65, 0x72);
    public static (byte A, byte R, byte G, byte B) LightTextMuted160 => (0xFF, 0x78, 0x82, 0x91);
    public static (byte A, byte R, byte G, byte B) LightTextMuted200 => (0xFF, 0x4A, 0x55, 0x68);
    public static (byte A, byte R, byte G, byte B) LightStrokeMuted220 => (0xFF, 0x78, 0x82, 0x91);
    public static (byte A, byte R, byte G, byte B) LightRefGray => (0xFF, 0x78, 0x82, 0x91);
    public static (byte A, byte R, byte G, byte B) LightKdjK => (0xFF, 0x1A, 0x1F, 0x26);
    public static (byte A, byte R, byte G, byte B) LightBollMid => (0xFF, 0x1A, 0x1F, 0x26);

    /// <summary>
    /// Read fresh from UiTypography.Current on every access. Any theme value other than
    /// UiThemeMode.Light selects the dark set.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveFallbackTextMuted() =>
        IsLight ? LightFallbackTextMuted : FallbackTextMuted;

    public static (byte A, byte R, byte G, byte B) ResolveFallbackTabIdle() =>
        IsLight ? LightFallbackTabIdle : FallbackTabIdle;

    public static (byte A, byte R, byte G, byte B) ResolveFallbackTabActive() =>
        IsLight ? LightFallbackTabActive : FallbackTabActive;

    public static (byte A, byte R, byte G, byte B) ResolveFallbackUp() =>
        IsLight ? LightFallbackUp : FallbackUp;

    public static (byte A, byte R, byte G, byte B) ResolveFallbackDown() =>
        IsLight ? LightFallbackDown : FallbackDown;

    public static (byte A, byte R, byte G, byte B) ResolveSideQuoteUp() =>
        IsLight ? LightSideQuoteUp : SideQuoteUp;

    public static (byte A, byte R, byte G, byte B) ResolveSideQuoteDown() =>
        IsLight ? LightSideQuoteDown : SideQuoteDown;

    public static (byte A, byte R, byte G, byte B) ResolveFallbackTextCyan() =>
        IsLight ? LightFallbackTextCyan : FallbackTextCyan;

    public static (byte A, byte R, byte G, byte B) ResolveCrosshairTipAccent() =>
        IsLight ? LightCrosshairTipAccent : CrosshairTipAccent;

    public static (byte A, byte R, byte G, byte B) ResolveBoardDataBgFallback() =>
        IsLight ? LightBoardDataBgFallback : BoardDataBgFallback;

    public static (byte A, byte R, byte G, byte B) ResolveTerminalGridLineFallback() =>
        IsLight ? LightTerminalGridLineFallback : TerminalGridLineFallback;

    public static (byte A, byte R, byte G, byte B) ResolveSolidBlack() =>
        IsLight ? LightSolidBlack : SolidBlack;

    public static (byte A, byte R, byte G, byte B) ResolveSideBgFallback() =>
        IsLight ? LightSideBgFallback : SideBgFallback;

    public static (byte A, byte R, byte G, byte B) ResolveSolidWhite() =>
        IsLight ? LightSolidWhite : SolidWhite;

    public static (byte A, byte R, byte G, byte B) ResolveOverlayDim() =>
        IsLight ? LightOverlayDim : OverlayDim;

    public static (byte A, byte R, byte G, byte B) ResolveTextMuted180() =>
        IsLight ? LightTextMuted180 : TextMuted180;

    public static (byte A, byte R, byte G, byte B) ResolveTextMuted160() =>
        IsLight ? LightTextMuted160 : TextMuted160;

    public static (byte A, byte R, byte G, byte B) ResolveTextMuted200() =>
        IsLight ? LightTextMuted200 : TextMuted200;

    public static (byte A, byte R, byte G, byte B) ResolveStrokeMuted220() =>
        IsLight ? LightStrokeMuted220 : StrokeMuted220;

    public static (byte A, byte R, byte G, byte B) ResolveRefGray() =>
        IsLight ? LightRefGray : RefGray;

    public static (byte A, byte R, byte G, byte B) ResolveKdjK() =>
        IsLight ? LightKdjK : KdjK;

    public static (byte A, byte R, byte G, byte B) ResolveBollMid() =>
        IsLight ? LightBollMid : BollMid;

    /// <summary>
    /// Returns the stored list itself, which is built once by the property initializer. Both
    /// palettes have eight entries, so an index valid in one is valid in the other.
    /// </summary>
    public static IReadOnlyList<(byte A, byte R, byte G, byte B)> ResolveSubLinePalette() =>
        IsLight ? LightSubLinePalette : SubLinePalette;

    /// <summary>
    /// Structure colors are partly transparent (fills 0xCC, borders 0xEE, nail stroke 0xAA) and
    /// have no light twins.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) StructureBrokenFill => (0xCC, 0x5A, 0x1A, 0x1A);
    public static (byte A, byte R, byte G, byte B) StructureBrokenBorder => (0xEE, 0xFF, 0x8A, 0x80);
    public static (byte A, byte R, byte G, byte B) StructureDownFill => (0xCC, 0x5A, 0x45, 0x10);
    public static (byte A, byte R, byte G, byte B) StructureDownBorder => (0xEE, 0xFF, 0xCC, 0x66);
    public static (byte A, byte R, byte G, byte B) StructureHoldFill => (0xCC, 0x12, 0x3A, 0x32);
    public static (byte A, byte R, byte G, byte B) StructureHoldBorder => (0xEE, 0x66, 0xE0, 0xC0);
    public static (byte A, byte R, byte G, byte B) StructureNailFill => (0xCC, 0xFF, 0xCC, 0x66);
    public static (byte A, byte R, byte G, byte B) StructureNailStroke => (0xAA, 0xFF, 0xCC, 0x66);

    /// <summary>
    /// Returns fill, border and text for one of three states. broken is checked first, so it wins
    /// even when downChannel is also true; with both false the hold state comes back. The text is
    /// read from the copy presenter on each call.
    /// </summary>
    public static (
        (byte A, byte R, byte G, byte B) Fill,
        (byte A, byte R, byte G, byte B) Border,
        string Copy) ResolveStructureState(bool broken, bool downChannel)
    {
        if (broken)
        {
            return (StructureBrokenFill, StructureBrokenBorder,
                IndexMarketPanelStructureCopyPresenter.SupportBroken);
        }

        if (downChannel)
        {
            return (StructureDownFill, StructureDownBorder,
                IndexMarketPanelStructureCopyPresenter.DownChannel);
        }

        return (StructureHoldFill, StructureHoldBorder,
            IndexMarketPanelStructureCopyPresenter.SupportHold);
    }

    /// <summary>
    /// Eight entries whose order lines up one to one with LightSubLinePalette.
    /// ResolveSubLinePalette picks between the two lists.
    /// </summary>
    public static IReadOnlyList<(byte A, byte R, byte G, byte B)> SubLinePalette { get; } =
    [
        (0xFF, 0xFF, 0xD6, 0x00),
        (0xFF, 0xFF, 0xFF, 0xFF),
        (0xFF, 0x40, 0x9E, 0xFF),
        (0xFF, 0xFF, 0x50, 0xC8),
        (0xFF, 0x50, 0xDC, 0xA0),
        (0xFF, 0xFF, 0x78, 0x50),
        (0xFF, 0xB4, 0xB4, 0xB4),
        (0xFF, 0x78, 0xB4, 0xFF),
    ];

    public static IReadOnlyList<(byte A, byte R, byte G, byte B)> LightSubLinePalette { get; } =
    [
        (0xFF, 0xB4, 0x82, 0x00),
        (0xFF, 0x1A, 0x1F, 0x26),
        (0xFF, 0x0E, 0x89, 0xD8),
        (0xFF, 0xC8, 0x28, 0x8C),
        (0xFF, 0x00, 0x8C, 0x50),
        (0xFF, 0xC8, 0x46, 0x28),
        (0xFF, 0x5B, 0x65, 0x72),
        (0xFF, 0x00, 0x78, 0xB4),
    ];
}
