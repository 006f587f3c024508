/*
 * Exposes static string properties that each pass a fixed key and a literal text to
 * UiMessages.Get, all keys sharing the FundDetailTrendOtherInfoTab prefix.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailTrendOtherInfoTabCopyPresenter
{
    /// <summary>
    /// Expression-bodied, so every read calls UiMessages.Get again and nothing is cached; a caller
    /// sees whatever the lookup returns at that moment.
    /// </summary>
    public static string ManagerName => UiMessages.Get("FundDetailTrendOtherInfoTabManagerName", "姓名");
    public static string ManagerTenure => UiMessages.Get("FundDetailTrendOtherInfoTabManagerTenure", "任职");
    public static string ManagerStatus => UiMessages.Get("FundDetailTrendOtherInfoTabManagerStatus", "状态");
    public static string ManagerGender => UiMessages.Get("FundDetailTrendOtherInfoTabManagerGender", "性别");
    public static string ManagerEducation => UiMessages.Get("FundDetailTrendOtherInfoTabManagerEducation", "学历");
    public static string ManagerBiography => UiMessages.Get("FundDetailTrendOtherInfoTabManagerBiography", "简介");
    /// <summary>
    /// Same key-plus-literal pattern as the labels; each key is the prefix followed by the
    /// property's own name.
    /// </summary>
    public static string LoadingNeedle => UiMessages.Get("FundDetailTrendOtherInfoTabLoadingNeedle", "正在加载");
    public static string EmptyNeedle => UiMessages.Get("FundDetailTrendOtherInfoTabEmptyNeedle", "暂无");
    public static string Stock => UiMessages.Get("FundDetailTrendOtherInfoTabStock", "股票");
    public static string AnnounceDay => UiMessages.Get("FundDetailTrendOtherInfoTabAnnounceDay", "公告日");
    public static string ConvertDay => UiMessages.Get("FundDetailTrendOtherInfoTabConvertDay", "折算日");
    public static string SplitType => UiMessages.Get("FundDetailTrendOtherInfoTabSplitType", "拆分类型");
}
