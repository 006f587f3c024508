/*
 * Supplies the left, middle and right texts of the main workspace status bar. Each member passes a
 * message key and a Chinese default text to UiMessages.Get. The Format methods then fill {0} and
 * {1} with string.Format under the invariant culture, so the placeholders in whatever text comes
 * back decide where the trade day, phase or version appear.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>主工作区三段文案（左 / 中 / 右）。</summary>
public static class MainStatusCopyPresenter
{
    public static string DefaultRightText => UiMessages.Get("MainStatusDefaultRightText", "网络/API");

    /// <summary>
    /// Example: tradeDay "T1" and phase "open" turn the default text into "指数：T1 open".
    /// </summary>
    public static string FormatIndexLine(string tradeDay, string phase) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MainStatusFormatIndexLine", "指数：{0} {1}"), tradeDay, phase);

    public static string FormatMarqueeSettled(string version) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MainStatusFormatMarqueeSettled", "跑马灯：市场状态正常（version={0}）"), version);

    public static string FormatMarqueePendingSettle(string version) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("MainStatusFormatMarqueePendingSettle", "跑马灯：待结算（version={0}）"), version);

    public static string UnknownTradeDay => UiMessages.Get("MainStatusUnknownTradeDay", "未知交易日");

    public static string IndexOffline => UiMessages.Get("MainStatusIndexOffline", "指数：离线");

    public static string MarqueeApiUnavailable =>
        UiMessages.Get("MainStatusMarqueeApiUnavailable", "跑马灯：接口不可用，使用本地占位数据");
}
