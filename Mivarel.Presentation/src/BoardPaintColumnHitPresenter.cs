/*
 * Finds the drawn board column under a pointer x. Fixed columns are laid out from x = 0 and never
 * scroll, while the other columns are placed after them and shifted left by the horizontal offset.
 * Within each group, widths are summed in list order.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation
{
    public static class BoardPaintColumnHitPresenter
    {
        public readonly record struct ColumnSpan(string Key, double ScreenLeft, double Width, bool Fixed);

        /// <summary>
        /// 在 ScrollViewer 视口坐标 x 下解析 BoardPaint 绘制列。落在固定列下方或未命中时返回 null。
        /// </summary>
        public static string HitTestColumnKey(double xInViewport, double horizontalOffset, IReadOnlyList<(string Key, double Width, bool Fixed)> columns)
        {
            if (columns is null || columns.Count == 0 || double.IsNaN(xInViewport) || xInViewport < 0)
            {
                return null;
            }

            // In the fixed pass, each fixed column covers the range from screenLeft to screenLeft
            // + width, with negative widths counted as 0. After the loop, screenLeft holds the
            // total fixed width.
            double screenLeft = 0;
            foreach ((string key, double width, bool isFixed) in columns)
            {
                if (!isFixed)
                {
                    continue;
                }

                double safeWidth = width < 0 ? 0 : width;
                if (xInViewport >= screenLeft && xInViewport < screenLeft + safeWidth)
                {
                    return key;
                }

                screenLeft += safeWidth;
            }

            double virtualLeft = screenLeft;
            foreach ((string key, double width, bool isFixed) in columns)
            {
                if (isFixed)
                {
                    continue;
                }

                double safeWidth = width < 0 ? 0 : width;
                // Columns of half a unit or less still advance the layout but are never hit.
                if (safeWidth <= 0.5)
                {
                    virtualLeft += safeWidth;
                    continue;
                }

                // With 100 of fixed width and offset 40, the first scrolling column of width 80
                // spans 60 to 140, and x = 120 hits it.
                double screen = virtualLeft - horizontalOffset;
                if (xInViewport >= screen && xInViewport < screen + safeWidth)
                {
                    // A point inside the fixed band never reports a scrolling column.
                    return xInViewport < screenLeft ? null : key;
                }

                virtualLeft += safeWidth;
            }

            return null;
        }

        /// <summary>
        /// 判断列键是否为投资类型列（Type）。
        /// </summary>
        public static bool IsInvestTypeColumn(string columnKey)
        {
            return string.Equals(columnKey, "Type", StringComparison.Ordinal);
        }
    }
}
