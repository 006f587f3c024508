/*
 * Exposes the fund detail chrome tab and loading labels. Each property calls UiMessages.Get with
 * its own key and a Chinese default on every read, so no value is cached here.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Display copy for native fund-detail chrome tabs and loading prefixes.</summary>
public static class FundDetailChromeTextCopyPresenter
{
    /// <summary>
    /// FundDetailChromeTextPresenter.DescribeTrendOtherInfoTab and DescribeRailTab return
    /// hard-coded literals equal to these defaults rather than reading these properties. Changing a
    /// key's text therefore does not change those labels.
    /// </summary>
    public static string NavList => UiMessages.Get("FdChromeNavList", "净值列表");

    public static string Dividend => UiMessages.Get("FdChromeDividend", "基金分红");

    public static string Split => UiMessages.Get("FdChromeSplit", "基金拆分");

    public static string Overview => UiMessages.Get("FdChromeOverview", "基金概况");

    public static string Manager => UiMessages.Get("FdChromeManager", "基金经理");

    public static string FeeRate => UiMessages.Get("FdChromeFeeRate", "基金费率");

    /// <summary>
    /// IsUnusableManagerDisplayText matches the literals "正在加载", "加载" and "暂无", not these localized
    /// values. Text changed through the message keys will no longer be recognised there as a
    /// placeholder.
    /// </summary>
    public static string LoadingPrefix => UiMessages.Get("FdChromeLoadingPrefix", "正在加载");

    public static string IndustryAllocation => UiMessages.Get("FdChromeIndustryAllocation", "行业配置");

    public static string AssetAllocation => UiMessages.Get("FdChromeAssetAllocation", "资产配置");

    public static string Holdings => UiMessages.Get("FdChromeHoldings", "重仓持股");

    public static string SameCompany => UiMessages.Get("FdChromeSameCompany", "同公司");

    public static string Loading => UiMessages.Get("FdChromeLoading", "加载");

    public static string NoneYet => UiMessages.Get("FdChromeNoneYet", "暂无");
}
