/*
 * Computes where the X-axis labels go and the compact value text on report chart axes.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>报告页坐标轴文案与标签位置。</summary>
public static class AccountReportAxisMetricsPresenter
{
    /// <summary>
    /// The label sits labelReserve above plotBottom and is floored at 0; e.g. plotBottom 15 with
    /// the default 20 gives 0.
    /// </summary>
    public static double ResolveXAxisLabelTop(double plotBottom, double labelReserve = 20D)
    {
        var t = plotBottom - labelReserve;
        return t < 0 ? 0 : t;
    }

    public static double Abs(double value) => value < 0 ? -value : value;

    public static string FormatAxisValue(double v)
    {
        var a = Abs(v);
        var prefix = v < 0 ? "-" : string.Empty;
        // Values of 1e8 and above are divided by 1e8 and use the 亿 template. Values of 1e4 and
        // above are divided by 1e4 and use 万, so -25000 becomes "-2.5万" with the fallback
        // template. Smaller values keep at most two decimals.
        return a switch
        {
            >= 100_000_000D => string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                Mivarel.Application.Ui.UiMessages.Get("AccountReportAxisFormatYi", "{0}{1:0.##}亿"),
                prefix,
                a / 100_000_000D),
            >= 10_000D => string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                Mivarel.Application.Ui.UiMessages.Get("AccountReportAxisFormatWan", "{0}{1:0.##}万"),
                prefix,
                a / 10_000D),
            _ => v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
        };
    }
}
