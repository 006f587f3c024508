/*
 * Places the hover highlight for a board row in viewport coordinates, hiding it for invalid input,
 * for the selected row, or for a row scrolled fully out of view.
 */
namespace Mivarel.Presentation
{
    public static class BoardPaintHoverOverlayPresenter
    {
        public readonly record struct Placement(bool Visible, double Top, double Height);

        /// <summary>
        /// 悬停行高亮：与选中行互斥；不在视口内时隐藏。
        /// </summary>
        public static Placement Resolve(int hoverRow, int selectedRow, double offsetY, double rowHeight, double viewportHeight)
        {
            if (hoverRow < 0 || rowHeight <= 0 || viewportHeight <= 0)
            {
                return new Placement(false, 0, 0);
            }

            if (hoverRow == selectedRow)
            {
                return new Placement(false, 0, 0);
            }

            // Row 3 at height 26 with offset 50 gives top 28 and bottom 54. A partly visible row
            // is still shown, and its top may be negative.
            double top = hoverRow * rowHeight - offsetY;
            double bottom = top + rowHeight;
            if (bottom <= 0 || top >= viewportHeight)
            {
                return new Placement(false, 0, 0);
            }

            return new Placement(true, top, rowHeight);
        }
    }
}
