using System;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// 指数 K 线「现价水平提示线」展示策略（纯静态）：
/// 交易时段内闪烁提示、其余时间固定显示；纵坐标取现价，缺省回退到收盘位置。
/// </summary>
public static class IndexMarketCandleLiveCuePresenter {
    /// <summary>是否应播放「水平提示线」的闪烁动画：交易时段内播放、其余时间固定显示。</summary>
    public static bool ShouldAnimate(string timeline, string lastBarTradeDateLabel, DateTime now) {
        // Only the timeline and current time decide this; lastBarTradeDateLabel is not read.
        return IndexMarketSessionTimeline.IsSessionOpen(
            timeline,
            now);
    }

    /// <summary>
    /// 解析末根 K 线的收盘纵坐标：阳线取实体顶、阴线取实体底。
    /// </summary>
    public static double ResolveCloseY(IndexMarketCandleGeom candle) {
        // Y grows downward, so for an up candle the close is the body top; for a down candle the
        // close is top + height.
        return candle.IsUp ? candle.BodyTopY : candle.BodyTopY + candle.BodyHeight;
    }

    /// <summary>
    /// 判断「水平提示线」纵坐标的取法：<br/>
    /// 现价有效（&gt;0）→ 用现价映射到 Y；<br/>
    /// 否则 → 沿用收盘占位线 <paramref name="fallbackCloseY"/>。<br/>
    /// 边界：<paramref name="plotHeight"/> 小于 1 或 plotMax ≤ plotMin（值域退化）时回退到 <paramref name="fallbackCloseY"/> 保证不返回 NaN。
    /// </summary>
    public static double ResolveLiveCueY(double livePrice, double fallbackCloseY, double plotHeight, double plotMin, double plotMax) {
        // All three guards are needed: a price ≤ 0 means no quote, and a flat range or a height
        // under 1 would make the mapping degenerate.
        if (livePrice > 0 && plotHeight >= 1d && plotMax > plotMin) {
            return IndexMarketCrosshairPresenter.ResolvePlotYFromValue(livePrice, plotHeight, plotMin, plotMax);
        }

        return fallbackCloseY;
    }

    /// <summary>
    /// 解析日线 K 线柱标签为日历日。<br/>
    /// 兼容 8 位 <c>yyyyMMdd</c> 与 <c>yyyy-MM-dd</c>；
    /// 优先 <see cref="DateTime.TryParse(string, out DateTime)"/>，再按数字位解析；解析失败返回 false。
    /// </summary>
    public static bool TryParseBarCalendarDate(string label, out DateTime day) {
        day = default;
        string value = (label ?? string.Empty).Trim();
        // Anything under 8 chars fails early, since neither yyyyMMdd nor yyyy-MM-dd fits.
        if (value.Length < 8) {
            return false;
        }

        // Only the first 10 chars are parsed, so a time suffix like "2024-01-02 15:00" is ignored.
        // Parsing uses the current culture.
        if (DateTime.TryParse(value.Length >= 10 ? value.AsSpan(0, 10) : value.AsSpan(), out DateTime dt)) {
            day = dt.Date;
            return true;
        }

        // The digit fallback handles compact forms like "20240102" that DateTime.TryParse rejects,
        // taking the first 8 digits as yyyyMMdd.
        string digits = new string(value.Where(char.IsDigit).ToArray());
        if (digits.Length >= 8
            && int.TryParse(digits.AsSpan(0, 4), out int y)
            && int.TryParse(digits.AsSpan(4, 2), out int m)
            && int.TryParse(digits.AsSpan(6, 2), out int d)) {
            try {
                day = new DateTime(y, m, d);
                return true;
            } catch {
                return false;
            }
        }

        return false;
    }

    /// <summary>解析分钟线时间标签（含日期+时分，如 <c>yyyy-MM-dd HH:mm</c>）。</summary>
    public static bool TryParseBarDateTime(string label, out DateTime time) {
        time = default;
        // Parsing uses the current culture and keeps the time of day; a date-only label yields
        // midnight.
        if (DateTime.TryParse((label ?? string.Empty).Trim(), out DateTime dt)) {
            time = dt;
            return true;
        }

        return false;
    }
}
