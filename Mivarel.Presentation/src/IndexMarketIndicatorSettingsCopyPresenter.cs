/*
 * Returns the text for the indicator settings panel: navigation labels, dialog titles, column
 * headers, descriptions and the BOLL status line. Each property calls UiMessages.Get with a key
 * and a built-in Chinese string, so the text is looked up on every read rather than stored. MaDesc
 * and VolumeDesc join the shared lead to a body, and FormatBollEnabled fills a looked-up template
 * with numbers in the current culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>指标设置面板文案（页签、会话标题、列标题、说明）。</summary>
public static class IndexMarketIndicatorSettingsCopyPresenter
{
    /// <summary>
    /// The default lead ends with a newline, so MaDesc and VolumeDesc, which put it first, start
    /// their bodies on a new line.
    /// </summary>
    public static string DescLead =>
        UiMessages.Get("IdxIndDescLead", "指标说明：\n");

    public static string MaDescBody =>
        UiMessages.Get(
            "IdxIndMaDescBody",
            "主图均线为收盘价的简单移动平均线（SMA）。\n" +
            "建议参数：N1=5、N2=10、N3=30。EMA 请在「指标」弹窗中单独添加。\n" +
            "取消勾选即隐藏对应均线；保存后立即生效。");

    public static string VolumeDescBody =>
        UiMessages.Get(
            "IdxIndVolumeDescBody",
            "VOLUME：收盘高于开盘时量柱为红色空心，否则为绿色实心。\n" +
            "MA1 / MA2 / MA3：分别为 N1 / N2 / N3 日成交量均线。\n" +
            "建议参数：N1=5、N2=10、N3=20。\n" +
            "成交量与成交额共用同一套量均线参数。");

    public static string NavMain => UiMessages.Get("IdxIndNavMain", "主图");

    public static string NavSub => UiMessages.Get("IdxIndNavSub", "副图");

    /// <summary>
    /// The default text of NavMa, NavVolume and NavAmount begins with two spaces, so these labels
    /// sit indented beneath NavMain and NavSub when shown as plain text. Trimming the spaces loses
    /// that indent.
    /// </summary>
    public static string NavMa => UiMessages.Get("IdxIndNavMa", "  均线");

    public static string NavVolume => UiMessages.Get("IdxIndNavVolume", "  成交量");

    public static string NavAmount => UiMessages.Get("IdxIndNavAmount", "  成交额");

    public static string TitleMaMain => UiMessages.Get("IdxIndTitleMaMain", "均线（主图）");

    public static string TitleBollMain => UiMessages.Get("IdxIndTitleBollMain", "BOLL（主图）");

    public static string TitleVolumeSettings => UiMessages.Get("IdxIndTitleVolumeSettings", "成交量 指标设置");

    public static string TitleAmountSettings => UiMessages.Get("IdxIndTitleAmountSettings", "成交额 指标设置");

    public static string TitleMacdSettings => UiMessages.Get("IdxIndTitleMacdSettings", "MACD 指标设置");

    public static string TitleKdjSettings => UiMessages.Get("IdxIndTitleKdjSettings", "KDJ 指标设置");

    public static string TitleRsiSettings => UiMessages.Get("IdxIndTitleRsiSettings", "RSI 指标设置");

    public static string ColIndicatorLine => UiMessages.Get("IdxIndColIndicatorLine", "指标线");

    public static string ColParam => UiMessages.Get("IdxIndColParam", "参数");

    public static string ColParamValue => UiMessages.Get("IdxIndColParamValue", "参数值");

    public static string ColLineWidth => UiMessages.Get("IdxIndColLineWidth", "线宽");

    public static string ColColor => UiMessages.Get("IdxIndColColor", "颜色");

    public static string BollDisabled =>
        UiMessages.Get("IdxIndBollDisabled", "未启用 BOLL。请在主图指标菜单中添加布林带。");

    public static string MacdDesc =>
        UiMessages.Get("IdxIndMacdDesc", "指标说明：MACD 由快线、慢线与信号线构成，默认 12 / 26 / 9。");

    public static string KdjDesc =>
        UiMessages.Get("IdxIndKdjDesc", "指标说明：KDJ 默认周期 9，K/D 平滑均为 3。");

    public static string RsiDesc =>
        UiMessages.Get("IdxIndRsiDesc", "指标说明：RSI 相对强弱指标，默认周期 14。");

    public static string MacdFast => UiMessages.Get("IdxIndMacdFast", "快线 DIF");

    public static string MacdSlow => UiMessages.Get("IdxIndMacdSlow", "慢线 DEA");

    public static string MacdSignal => UiMessages.Get("IdxIndMacdSignal", "信号线");

    public static string PeriodN => UiMessages.Get("IdxIndPeriodN", "周期 N");

    public static string KSmooth => UiMessages.Get("IdxIndKSmooth", "K 平滑");

    public static string DSmooth => UiMessages.Get("IdxIndDSmooth", "D 平滑");

    public static string Period => UiMessages.Get("IdxIndPeriod", "周期");

    public static string MaDesc => DescLead + MaDescBody;

    public static string VolumeDesc => DescLead + VolumeDescBody;

    public static string FormatBollEnabled(int period, double multiplier)
    {
        // Formatting uses CurrentCulture, so the multiplier's decimal separator follows the user's
        // locale. {1:0.##} keeps at most two decimals and drops trailing zeros: period 20 with
        // multiplier 2.0 gives BOLL(20,2), and multiplier 2.25 gives BOLL(20,2.25).
        return string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("IdxIndBollEnabled", "已启用  BOLL({0},{1:0.##})。参数请在主图图例 BOLL 行齿轮中修改。"),
            period,
            multiplier);
    }
}
