/*
 * Provides leftover Chinese texts for account pages: date display and parse formats, cloud-sync
 * messages, chart axis unit suffixes and an unset-risk label. Each property calls UiMessages.Get
 * with a key and default text on every read.
 */
using Mivarel.Application.Ui;
using Mivarel.Domain;

namespace Mivarel.Presentation;

public static class AccountResidualTailCopyPresenter
{
    /// <summary>显示日期格式（含星期）。</summary>
    public static string DisplayDateFormat => UiMessages.Get("AccountResidualTailDisplayDateFormat", "yyyy年MM月dd日dddd");

    /// <summary>解析日期文本的完整格式。</summary>
    public static string ParseDateFormatFull => UiMessages.Get("AccountResidualTailParseDateFormatFull", "yyyy年MM月dd日");

    /// <summary>解析日期文本的短格式。</summary>
    public static string ParseDateFormatShort => UiMessages.Get("AccountResidualTailParseDateFormatShort", "yyyy年M月d日");

    /// <summary>星期标记。</summary>
    public static string WeekdayMarker => UiMessages.Get("AccountResidualTailWeekdayMarker", "星期");

    /// <summary>
    /// This text and CloudUnknownError are the only cloud-sync messages here.
    /// </summary>
    public static string CloudRetainHint => UiMessages.Get("AccountResidualTailCloudRetainHint", "本机已保留，可稍后重试");

    public static string CloudUnknownError => UiMessages.Get("AccountResidualTailCloudUnknownError", "未知错误");

    /// <summary>
    /// 亿 and 万 are the Chinese units of a hundred million and ten thousand, used as axis suffixes.
    /// </summary>
    public static string AxisUnitYi => UiMessages.Get("AccountResidualTailAxisUnitYi", "亿");

    public static string AxisUnitWan => UiMessages.Get("AccountResidualTailAxisUnitWan", "万");

    public static string RiskUnset => UiMessages.Get("AccountResidualTailRiskUnset", "未设置");
}
