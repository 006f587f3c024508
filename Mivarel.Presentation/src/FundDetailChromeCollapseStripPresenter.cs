/*
 * Turns the two chrome hide flags into a record that says which collapse or expand strip to show
 * on the right and bottom edges, plus the tooltip and arrow glyph for each side. Build is a pure
 * function of its three flags. The right side always shows exactly one strip. The bottom side does
 * too, unless suppressBottomStrips hides both. Tooltip text comes from
 * FundDetailChromeCollapseStripCopyPresenter.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Right/bottom collapsed strip gates for fund detail chrome.
/// </summary>
public sealed record FundDetailChromeCollapseStripVisual(
    bool ShowRightCollapseStrip,
    bool ShowRightExpandStrip,
    bool ShowBottomCollapseStrip,
    bool ShowBottomExpandStrip,
    string RightTooltip,
    string BottomTooltip,
    string RightGlyph,
    string BottomGlyph);

public static class FundDetailChromeCollapseStripPresenter
{
    public const string GlyphChevronLeft = "\u25C0"; // ◀

    public const string GlyphChevronRight = "\u25B6"; // ▶

    public const string GlyphChevronUp = "\u25B2"; // ▲

    public const string GlyphChevronDown = "\u25BC"; // ▼

    public static FundDetailChromeCollapseStripVisual Build(
        bool hideRightPane,
        bool hideBottomInfo,
        bool suppressBottomStrips = false)
    {
        // suppressBottomStrips clears only the two bottom visibility flags. The bottom tooltip and
        // glyph are still chosen from hideBottomInfo. For example, hideBottomInfo=true with no
        // suppression gives the expand strip, the ShowBottom tooltip and ▲.
        var showBottomCollapse = !suppressBottomStrips && !hideBottomInfo;
        var showBottomExpand = !suppressBottomStrips && hideBottomInfo;

        // A hidden right pane gets the expand strip, the ShowRight tooltip and ◀. A visible one
        // gets the collapse strip, the HideRight tooltip and ▶.
        return new FundDetailChromeCollapseStripVisual(
            ShowRightCollapseStrip: !hideRightPane,
            ShowRightExpandStrip: hideRightPane,
            ShowBottomCollapseStrip: showBottomCollapse,
            ShowBottomExpandStrip: showBottomExpand,
            RightTooltip: hideRightPane
                ? FundDetailChromeCollapseStripCopyPresenter.ShowRight
                : FundDetailChromeCollapseStripCopyPresenter.HideRight,
            BottomTooltip: hideBottomInfo
                ? FundDetailChromeCollapseStripCopyPresenter.ShowBottom
                : FundDetailChromeCollapseStripCopyPresenter.HideBottom,
            RightGlyph: hideRightPane ? GlyphChevronLeft : GlyphChevronRight,
            BottomGlyph: hideBottomInfo ? GlyphChevronUp : GlyphChevronDown);
    }
}
