/*
 * Computes vertical virtual-scroll geometry for the board: content height, clamped offset, the
 * rows to draw with overscan, scrollbar thumb size and position, and row hit testing. The other
 * helpers derive font size, row height and surface sizes from the display scale, and move the
 * keyboard selection by row or page. Each helper clamps its inputs, so callers can pass raw
 * control values.
 */
using System;

namespace Mivarel.Presentation
{
    /// <summary>WinUI BoardPaint 竖轴虚拟滚动与滚动条几何。</summary>
    public static class BoardPaintScrollMetricsPresenter
    {
        public const double DefaultRowHeight = 26.0;
        public const int DefaultOverscanRows = 4;
        public const double OffsetEpsilon = 0.01;
        public const double BoardRowFontFactor = 0.85;
        public const double MinBoardRowFontSize = 10.0;
        public const double MaxBoardRowFontSize = 22.0;
        public const double ReferenceFontScale = 1.3;
        public const double MinBoardRowHeight = 20.0;
        public const double MaxBoardRowHeight = 40.0;

        /// <summary>
        /// FirstVisible and DrawCount give the slice of rows to paint. The two thumb ratios are
        /// fractions of the scrollbar track.
        /// </summary>
        public readonly record struct Metrics(
            double ContentHeight,
            double MaxOffsetY,
            int FirstVisible,
            int DrawCount,
            double ThumbSizeRatio,
            double ThumbOffsetRatio);

        public static Metrics Compute(
            int rowCount,
            double viewportHeight,
            double offsetY,
            double rowHeight = DefaultRowHeight,
            int overscan = DefaultOverscanRows)
        {
            // Inputs are normalised first. Negative counts and sizes become 0, and a non-positive
            // row height falls back to the default, so the divisions below never divide by zero.
            rowCount = Math.Max(0, rowCount);
            viewportHeight = Math.Max(0, viewportHeight);
            rowHeight = rowHeight <= 0 ? DefaultRowHeight : rowHeight;
            overscan = Math.Max(0, overscan);

            double contentH = rowCount * rowHeight;
            double maxOffset = Math.Max(0, contentH - viewportHeight);
            double clamped = Math.Clamp(offsetY, 0, maxOffset);

            // For example, 100 rows of height 26 in a 260 viewport at offset 520 with overscan 4
            // give first = 20 − 4 = 16 and last = ceil(780 / 26) + 4 − 1 = 33, so 18 rows are
            // drawn.
            int first = rowCount == 0 || rowHeight <= 0
                ? 0
                : Math.Clamp((int)(clamped / rowHeight) - overscan, 0, Math.Max(0, rowCount - 1));
            int last = rowCount == 0 || rowHeight <= 0
                ? -1
                : Math.Clamp((int)Math.Ceiling((clamped + viewportHeight) / rowHeight) + overscan - 1, 0, rowCount - 1);
            int draw = last < first ? 0 : last - first + 1;

            // The thumb size is the visible fraction of the content, but at least 5% of the track.
            // Its offset is scaled by the free track length, so the thumb never runs past the end.
            // In the example above, the ratio is 0.1 and the offset ratio is 520 / 2340 × 0.9 =
            // 0.2.
            double ratio = contentH <= 0 || viewportHeight <= 0
                ? 1.0
                : Math.Clamp(viewportHeight / contentH, 0.05, 1.0);
            double offsetRatio = maxOffset <= 0
                ? 0
                : Math.Clamp(clamped / maxOffset, 0.0, 1.0) * (1.0 - ratio);

            return new Metrics(contentH, maxOffset, first, draw, ratio, offsetRatio);
        }

        /// <summary>视口坐标 y 命中行索引；空白区域返回 -1。</summary>
        public static int HitTestRow(
            double yInViewport,
            double offsetY,
            int rowCount,
            double rowHeight = DefaultRowHeight)
        {
            if (rowCount <= 0 || rowHeight <= 0)
            {
                return -1;
            }

            // Adding the offset turns the viewport y into a content y before dividing by the row
            // height. Rows past the end yield -1.
            int row = (int)((yInViewport + offsetY) / rowHeight);
            return row >= 0 && row < rowCount ? row : -1;
        }

        public static double ClampNonNegative(double value) => Math.Max(0, value);

        public static float ResolveSurfaceEdge(double actual) => (float)Math.Max(1, actual);

        public static float ResolveRasterScale(double? xamlRootScale)
        {
            // A missing or non-positive scale falls back to 1, and other values are limited to the
            // range 0.5 to 4.
            if (xamlRootScale is null or <= 0)
            {
                return 1f;
            }

            return (float)Math.Clamp(xamlRootScale.Value, 0.5, 4);
        }

        public static float ResolveSurfacePixelEdge(double dipActual, float rasterScale)
        {
            return ResolveSurfaceEdge(dipActual) * Math.Max(0.5f, rasterScale);
        }

        public static bool ShouldRecreateForScale(float previous, float next, float epsilon = 0.01f)
        {
            return Math.Abs(previous - next) >= epsilon;
        }

        public static double ResolveMaxOffset(double extent, double viewport) => Math.Max(0, extent - viewport);

        public static double ClampOffset(double offset, double maxOffset) => Math.Clamp(offset, 0, maxOffset);

        public static bool IsOffsetUnchanged(double next, double current, double epsilon = OffsetEpsilon)
        {
            return Math.Abs(next - current) < epsilon;
        }

        /// <summary>
        /// A base size of 14 gives 11.9, while 30 gives 25.5, which is capped at 22.
        /// </summary>
        public static float ResolveBoardRowFontSize(double baseFontSize)
        {
            double scaled = baseFontSize * BoardRowFontFactor;
            return (float)Math.Round(Math.Clamp(scaled, MinBoardRowFontSize, MaxBoardRowFontSize), 1);
        }

        public static double ResolveBoardRowHeight(double scaleFactor)
        {
            // Height scales with the ratio of the scale to 1.3: scale 1.3 gives 26, 1.0 gives 20
            // and 2.0 gives 40. A zero or negative scale gives 26.
            double sf = scaleFactor <= 0 ? ReferenceFontScale : scaleFactor;
            double scaled = DefaultRowHeight * (sf / ReferenceFontScale);
            return Math.Round(Math.Clamp(scaled, MinBoardRowHeight, MaxBoardRowHeight), 1);
        }

        public static float ResolveScrollLayerWidth(float hostWidth, float fixedColumnsWidth)
        {
            return Math.Max(0, hostWidth - fixedColumnsWidth);
        }

        public static float ResolveCellTextWidth(float columnWidth, float horizontalPadding)
        {
            return Math.Max(0, columnWidth - horizontalPadding);
        }

        public static bool ExceedsPanThreshold(double delta, double threshold)
        {
            return Math.Abs(delta) >= threshold;
        }

        public static int ResolvePageRows(double viewportHeight, double rowHeight)
        {
            // Returns one less than the number of whole rows that fit, and at least 1. A 260
            // viewport with rows of 26 gives 9.
            return Math.Max(1, (int)(viewportHeight / rowHeight) - 1);
        }

        public static int ResolvePreviousSelectedRow(int selectedRow)
        {
            // A negative selection counts as row 0, so the result is never below 0.
            int current = selectedRow < 0 ? 0 : selectedRow;
            return Math.Max(0, current - 1);
        }

        public static int ResolveNextSelectedRow(int selectedRow, int rowCount)
        {
            // With no selection this moves to row 1, and with zero rows it returns -1.
            int current = selectedRow < 0 ? 0 : selectedRow;
            return Math.Min(rowCount - 1, current + 1);
        }

        public static int ResolvePageUpSelectedRow(int selectedRow, int rowCount, int pageRows)
        {
            if (rowCount <= 0)
            {
                return -1;
            }

            // A page step is at least one row, and the result stops at the first row. An empty
            // board returns -1.
            int step = Math.Max(1, pageRows);
            int current = selectedRow < 0 ? 0 : selectedRow;
            return Math.Max(0, current - step);
        }

        public static int ResolvePageDownSelectedRow(int selectedRow, int rowCount, int pageRows)
        {
            if (rowCount <= 0)
            {
                return -1;
            }

            int step = Math.Max(1, pageRows);
            int current = selectedRow < 0 ? 0 : selectedRow;
            return Math.Min(rowCount - 1, current + step);
        }

        public static int ResolveEnterOpenRowIndex(int selectedRow, int rowCount)
        {
            // Enter opens a row only when the selection is within range; otherwise the result is
            // -1.
            if (rowCount <= 0 || selectedRow < 0 || selectedRow >= rowCount)
            {
                return -1;
            }

            return selectedRow;
        }
    }
}
