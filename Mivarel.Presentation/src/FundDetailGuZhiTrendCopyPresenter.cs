/*
 * Supplies the user-visible text for a fund's valuation trend chart: benchmark names, time-axis
 * descriptions with their session hours, peer-index captions, and formatted crosshair and status
 * lines. Each property and method looks up a message key through UiMessages.Get and passes
 * built-in Chinese text as the second argument. The Format methods then fill the returned template
 * with string.Format under the current culture, so number and date separators follow the user's
 * settings. Nothing is cached, so every read repeats the lookup.
 */
using System;
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailGuZhiTrendCopyPresenter
{
    /// <summary>
    /// Benchmark names; each is an expression-bodied property, so every read calls UiMessages.Get
    /// again rather than returning a stored value.
    /// </summary>
    public static string SpotGold => UiMessages.Get("GuZhiTrendSpotGold", "国际现货黄金");
    public static string SpotSilver => UiMessages.Get("GuZhiTrendSpotSilver", "国际现货白银");
    public static string SpotWti => UiMessages.Get("GuZhiTrendSpotWti", "WTI 原油现货");
    public static string SpotCopper => UiMessages.Get("GuZhiTrendSpotCopper", "国际现货铜");
    public static string FuturesSoyMeal => UiMessages.Get("GuZhiTrendFuturesSoyMeal", "豆粕期货");
    public static string FuturesEnergyChem => UiMessages.Get("GuZhiTrendFuturesEnergyChem", "能源化工期货");
    public static string FuturesCommodity => UiMessages.Get("GuZhiTrendFuturesCommodity", "商品期货");
    public static string Nasdaq100 => UiMessages.Get("GuZhiTrendNasdaq100", "纳斯达克100");
    public static string Sp500 => UiMessages.Get("GuZhiTrendSp500", "标普500");
    public static string DowJones => UiMessages.Get("GuZhiTrendDowJones", "道琼斯");
    public static string Russell2000 => UiMessages.Get("GuZhiTrendRussell2000", "罗素2000");
    public static string SpHealthEqual => UiMessages.Get("GuZhiTrendSpHealthEqual", "标普医疗保健等权");
    public static string Sp500InfoTech => UiMessages.Get("GuZhiTrendSp500InfoTech", "标普500信息科技");
    public static string Sp500Equal => UiMessages.Get("GuZhiTrendSp500Equal", "标普500等权重");
    public static string SpBiotech => UiMessages.Get("GuZhiTrendSpBiotech", "标普生物科技");
    public static string SpOilGasUpstream => UiMessages.Get("GuZhiTrendSpOilGasUpstream", "标普油气上游");
    public static string GlobalOilEnergy => UiMessages.Get("GuZhiTrendGlobalOilEnergy", "全球石油/能源");
    public static string SpUsQualityConsumer => UiMessages.Get("GuZhiTrendSpUsQualityConsumer", "标普美国品质消费");
    public static string GlobalHealthcare => UiMessages.Get("GuZhiTrendGlobalHealthcare", "全球医疗保健");
    public static string GlobalGrowth => UiMessages.Get("GuZhiTrendGlobalGrowth", "全球成长");
    public static string Sp100Equal => UiMessages.Get("GuZhiTrendSp100Equal", "标普100等权重");
    public static string KenshoAdvancedMfg => UiMessages.Get("GuZhiTrendKenshoAdvancedMfg", "Kensho先进制造");
    public static string KenshoEv => UiMessages.Get("GuZhiTrendKenshoEv", "Kensho电动车");
    public static string HangSeng => UiMessages.Get("GuZhiTrendHangSeng", "恒生指数");
    public static string HangSengTech => UiMessages.Get("GuZhiTrendHangSengTech", "恒生科技");
    public static string HangSengChinaEnterprises => UiMessages.Get("GuZhiTrendHangSengChinaEnterprises", "恒生中国企业");
    public static string HkMidSmall => UiMessages.Get("GuZhiTrendHkMidSmall", "香港中小盘");
    public static string Nikkei225 => UiMessages.Get("GuZhiTrendNikkei225", "日经225");
    public static string EuroStoxx50 => UiMessages.Get("GuZhiTrendEuroStoxx50", "欧洲斯托克50");
    public static string Ftse100 => UiMessages.Get("GuZhiTrendFtse100", "富时100");
    public static string Dax => UiMessages.Get("GuZhiTrendDax", "德国DAX");
    public static string Cac40 => UiMessages.Get("GuZhiTrendCac40", "法国CAC40");
    public static string GlobalConsumer => UiMessages.Get("GuZhiTrendGlobalConsumer", "全球消费品");
    /// <summary>
    /// Time-axis descriptions; the session hours in them are display text only and are not parsed
    /// or used for any calculation in this class.
    /// </summary>
    public static string AxisGoldContinuous => UiMessages.Get("GuZhiTrendAxisGoldContinuous", "黄金时段连续轴（约 06:00–次日 05:55）");
    public static string AxisCryptoCfdContinuous => UiMessages.Get("GuZhiTrendAxisCryptoCfdContinuous", "加密 CFD 连续轴（约 05:01–次日 04:59；周日 12:00 开盘）");
    public static string AxisNear24h => UiMessages.Get("GuZhiTrendAxisNear24h", "近 24 小时连续轴");
    public static string AxisUsCfdContinuous => UiMessages.Get("GuZhiTrendAxisUsCfdContinuous", "美股 CFD 连续轴（约 06:00–23:55 与 00:00–04:55）");
    public static string AxisHkSpotDay => UiMessages.Get("GuZhiTrendAxisHkSpotDay", "港股现货日盘轴（09:30–12:00、13:00–16:00；HSMC 无夜盘）");
    public static string AxisHkChinahSegmented => UiMessages.Get("GuZhiTrendAxisHkChinahSegmented", "港股 CHINAH 分段轴（09:15–12:00、13:00–16:30、17:15–23:55 与 00:00–01:00；周五夜盘至周六 00:55）");
    public static string AxisHk50CfdSegmented => UiMessages.Get("GuZhiTrendAxisHk50CfdSegmented", "港股 HK50 CFD 分段轴（09:15–12:00、13:00–16:30、17:15–23:55 与 00:00–03:00；周五夜盘至周六 02:55）");
    public static string AxisAsiaCfdContinuous => UiMessages.Get("GuZhiTrendAxisAsiaCfdContinuous", "亚洲 CFD 连续轴（约 06:00–23:55 与 00:00–04:59；周五至周六 04:55）");
    public static string AxisOilSpotCfd => UiMessages.Get("GuZhiTrendAxisOilSpotCfd", "原油现货 CFD 轴（约 06:00–23:55 与 00:00–04:59；周五至周六 04:55）");
    public static string AxisEuropeCfdSegmented => UiMessages.Get("GuZhiTrendAxisEuropeCfdSegmented", "欧洲 CFD 分段轴（UK100 08:00、GER40/EUSTX50 08:15、FRA40 14:00 起；夜盘至 03:59/周五 03:55）");
    public static string AxisOverseasSpotContinuous => UiMessages.Get("GuZhiTrendAxisOverseasSpotContinuous", "外盘/现货连续轴");
    /// <summary>
    /// Peer-index captions, looked up the same way as the benchmark names above.
    /// </summary>
    public static string PeerCryptoSpot => UiMessages.Get("GuZhiTrendPeerCryptoSpot", "加密现货对照指数");
    public static string PeerIntlSpotOverseas => UiMessages.Get("GuZhiTrendPeerIntlSpotOverseas", "国际现货/外盘对照指数");
    public static string PeerUsOverseas => UiMessages.Get("GuZhiTrendPeerUsOverseas", "美股外盘对照指数");
    public static string PeerHk => UiMessages.Get("GuZhiTrendPeerHk", "港股对照指数");
    public static string PeerAsiaOverseas => UiMessages.Get("GuZhiTrendPeerAsiaOverseas", "亚洲外盘对照指数");
    public static string PeerEuropeOverseas => UiMessages.Get("GuZhiTrendPeerEuropeOverseas", "欧洲外盘对照指数");
    public static string PeerOverseas => UiMessages.Get("GuZhiTrendPeerOverseas", "外盘对照指数");
    /// <summary>
    /// Built-in text is three dashes; like the others, it goes through the same key lookup.
    /// </summary>
    public static string EmptyText => UiMessages.Get("GuZhiTrendEmptyText", "---");

    /// <summary>
    /// Fills {0} with the benchmark label and {1} with the axis text; a localized template must not
    /// use an index above {1}, because string.Format throws FormatException when an index has no
    /// matching argument.
    /// </summary>
    public static string FormatValuationNote(string benchmark, string axisText)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendValuationNote", "估值说明：以{0}为基准；时间轴为{1}。"), benchmark, axisText);

    /// <summary>
    /// ratio is a fraction and is multiplied by 100 before the 0.00 format, so 0.0125 prints as
    /// 1.25%; the time shows only to the minute, and seconds are dropped.
    /// </summary>
    public static string FormatCrosshairPercent(DateTime time, double ratio)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendCrosshairPercent", "时间:{0:yyyy-MM-dd HH:mm} {1:0.00}%"), time, ratio * 100d);

    /// <summary>
    /// Unlike FormatCrosshairPercent, pct is already a percentage and is not scaled, so 1.5 gives "
    /// 涨幅:1.50%"; the built-in template starts with a space because the methods below append the
    /// suffix directly after their last field.
    /// </summary>
    public static string FormatChangePctSuffix(double pct)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendChangePctSuffix", " 涨幅:{0:0.00}%"), pct);

    public static string FormatCrosshairTime(DateTime time)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendCrosshairTime", "时间:{0:yyyy-MM-dd HH:mm}"), time);

    /// <summary>
    /// pctSuffix is inserted as-is with no separator; an empty string or null leaves only the time,
    /// since string.Format renders a null argument as empty.
    /// </summary>
    public static string FormatCrosshairTimeWithSuffix(DateTime time, string pctSuffix)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendCrosshairTimeWithSuffix", "时间:{0:yyyy-MM-dd HH:mm}{1}"), time, pctSuffix);

    /// <summary>
    /// nav uses four decimals, so 1.2 prints as 1.2000, followed immediately by pctSuffix.
    /// </summary>
    public static string FormatCrosshairNav(DateTime time, double nav, string pctSuffix)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendCrosshairNav", "时间:{0:yyyy-MM-dd HH:mm} 估算净值:{1:0.0000}{2}"), time, nav, pctSuffix);

    /// <summary>
    /// The trailing phrase comes from FundDetailTrendEmptyStatePresenter.GuZhiLoadFailed, so this
    /// status line changes with that class's text; only the fund code is supplied here.
    /// </summary>
    public static string FormatStatusLoadFailed(string fundCode)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendStatusLoadFailed", "估值走势：{0} {1}"), fundCode, FundDetailTrendEmptyStatePresenter.GuZhiLoadFailed);

    /// <summary>
    /// Same layout as the load-failed status, differing only in the GuZhiNoData phrase.
    /// </summary>
    public static string FormatStatusNoData(string fundCode)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendStatusNoData", "估值走势：{0} {1}"), fundCode, FundDetailTrendEmptyStatePresenter.GuZhiNoData);

    /// <summary>
    /// With the built-in {1}, an int prints as plain digits with no group separators, so 240 gives
    /// "… 240 点".
    /// </summary>
    public static string FormatStatusLoaded(string fundCode, int pointCount)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("GuZhiTrendStatusLoaded", "估值走势：{0} {1} 点"), fundCode, pointCount);
}
