/*
 * Supplies fixed column widths, minimum widths and text-width estimates for the index quote
 * table's header and body. EstimateTextWidth prices each character, and the name and AI readout
 * columns add the same padding and safety margin to that estimate. The paid layout is the free
 * layout plus one AI readout column at index 12.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 指数行情表头/表格共享的列规格与列宽估算：纯静态入口，无 UI 状态。
/// </summary>
public static class IndexMarketBrowseColumnLayout {
    /// <summary>免费版列数（编号～成交额）。</summary>
    public const int FreeColumnCount = 12;

    /// <summary>含 AI 摘要列时的总列数。</summary>
    public const int PaidColumnCount = 13;

    public const int ColumnCount = PaidColumnCount;
    public const int NameColumnIndex = 2;
    public const int AiReadoutColumnIndex = 12;

    /// <summary>「AI研报」列宽下界。</summary>
    public const double AiReadoutColumnWidthFloor = 260d;

    public const double AiReadoutColumnWidthCeiling = 300d;

    /// <summary>列宽差异不超过此值时视为未变化。</summary>
    public const double WidthChangeEpsilon = 0.01;

    public const double NameCellPaddingHorizontal = 10d;
    public const double SubtitleCjkCharWidth = 15d;
    public const double SubtitleAsciiCharWidth = 8d;
    public const double SubtitleSpaceWidth = 4d;
    public const double NameColumnMinWidth = 48d;
    public const double NameColumnSafetyMargin = 16d;
    public const double MinColumnWidthDefault = 48d;
    public const double MinColumnWidthSeq = 40d;
    public const double MinColumnWidthName = 80d;

    /// <summary>免费 12 列默认宽度。</summary>
    public static readonly double[] DefaultColumnWidths = {
        48d, 72d, 160d, 100d, 88d, 72d, 72d, 88d, 88d, 88d, 88d, 72d,
    };

    /// <summary>「AI研报」列宽，取自 <see cref="ResolveAiReadoutColumnWidth"/>。</summary>
    public static readonly double AiReadoutColumnWidth = ResolveAiReadoutColumnWidth();

    /// <summary>
    /// Static fields initialize in text order, so AiReadoutColumnWidth must stay above this array
    /// or the last entry would be read as 0.
    /// </summary>
    public static readonly double[] PaidColumnWidths = {
        48d, 72d, 160d, 100d, 88d, 72d, 72d, 88d, 88d, 88d, 88d, 72d, AiReadoutColumnWidth,
    };

    /// <summary>
    /// The test is strictly greater, so a difference exactly equal to epsilon counts as unchanged.
    /// </summary>
    public static bool IsMeaningfulWidthChange(double oldWidth, double newWidth, double epsilon = WidthChangeEpsilon) {
        return Math.Abs(oldWidth - newWidth) > epsilon;
    }

    /// <summary>
    /// 「AI研报」列宽：按示例摘要文本估算宽度加边距，再夹到 [AiReadoutColumnWidthFloor, AiReadoutColumnWidthCeiling] 区间。
    /// </summary>
    public static double ResolveAiReadoutColumnWidth() {
        // The sample's thirteen non-ASCII characters and two spaces estimate 203. Adding 26 of
        // padding gives 229, which is below the floor, so 260 is returned.
        double fit = Math.Ceiling(EstimateTextWidth("中长期支撑已破 · 回踩待确认")
            + NameCellPaddingHorizontal + NameColumnSafetyMargin);
        if (fit < AiReadoutColumnWidthFloor) {
            return AiReadoutColumnWidthFloor;
        }

        if (fit > AiReadoutColumnWidthCeiling) {
            return AiReadoutColumnWidthCeiling;
        }

        return fit;
    }

    public static double[] CreateColumnWidths(bool isPaid) {
        // Returns a copy, so callers can resize columns without changing the shared arrays.
        return (double[])(isPaid ? PaidColumnWidths : DefaultColumnWidths).Clone();
    }

    public static int ResolveColumnCount(bool isPaid) {
        return isPaid ? PaidColumnCount : FreeColumnCount;
    }

    /// <summary>
    /// Column 0, the name column and the AI readout column have their own minimums. Every other
    /// index, including out-of-range ones, gets the default.
    /// </summary>
    public static double MinColumnWidth(int columnIndex) {
        if (columnIndex == 0) {
            return MinColumnWidthSeq;
        }

        if (columnIndex == NameColumnIndex) {
            return MinColumnWidthName;
        }

        if (columnIndex == AiReadoutColumnIndex) {
            return 120d;
        }

        return MinColumnWidthDefault;
    }

    /// <summary>
    /// 名称列宽：按条目（缺省为 IndexMarketCatalog.BoardListEntries）中最长名称估算，加边距后取整。
    /// </summary>
    public static double ResolveNameColumnWidth(IReadOnlyList<IndexMarketEntry> entries = null) {
        entries ??= IndexMarketCatalog.BoardListEntries;
        // 22 is the lower bound, so with no usable names the result is 22 + 10 + 16 = 48. Example:
        // a four-character Chinese name estimates 60, giving 86.
        double width = 22d;
        if (entries != null && entries.Count > 0) {
            foreach (IndexMarketEntry entry in entries) {
                if (string.IsNullOrWhiteSpace(entry.DisplayName)) {
                    continue;
                }

                width = Math.Max(width, EstimateTextWidth(entry.DisplayName));
            }
        }

        return Math.Ceiling(width + NameCellPaddingHorizontal + NameColumnSafetyMargin);
    }

    /// <summary>按字符估算文本宽度（ASCII 8 + 其它 15 + 空白 4），不含边距。</summary>
    public static double EstimateTextWidth(string text) {
        if (string.IsNullOrEmpty(text)) {
            return 0d;
        }

        double width = 0d;
        foreach (char c in text) {
            // Whitespace is tested first, so even a full-width space counts 4, not 15. Example: "A
            // 股" gives 8 + 4 + 15 = 27.
            if (char.IsWhiteSpace(c)) {
                width += SubtitleSpaceWidth;
                continue;
            }

            width += c <= 127u ? SubtitleAsciiCharWidth : SubtitleCjkCharWidth;
        }

        return width;
    }
}
