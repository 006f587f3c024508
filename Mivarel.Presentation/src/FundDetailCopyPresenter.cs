/*
 * Supplies status and field texts for the fund-detail view, each looked up with UiMessages.Get
 * from a key and a fallback text. The properties are expression-bodied, so every read calls
 * UiMessages.Get again and nothing is cached. The Format methods insert values into the looked-up
 * template with the invariant culture, so the template alone controls where the values go.
 */
using Mivarel.Application.Ui;

using System.Globalization;

namespace Mivarel.Presentation;

public static class FundDetailCopyPresenter
{
    /// <summary>
    /// Each property pairs a unique key with its fallback text. A new entry needs both, and reusing
    /// a key would make two texts resolve to the same message.
    /// </summary>
    public static string BasicDetailReadyHint =>
        UiMessages.Get("FdCopyBasicDetailReadyHint", "基础资料已加载；经理履历、资产配置与重仓持股正在补充。");

    public static string SupplementLoadedDetail =>
        UiMessages.Get("FdCopySupplementLoadedDetail", "详情补充数据已加载（经理、配置、重仓、分红、拆分）。");

    public static string LoadingRealDetailBoardFirst =>
        UiMessages.Get("FdCopyLoadingRealDetailBoardFirst", "正在加载真实基金详情，当前先显示首页榜单数据。");

    public static string SupplementDataSuffix =>
        UiMessages.Get("FdCopySupplementDataSuffix", " | 补充数据");

    public static string ManagerDetailLoading =>
        UiMessages.Get("FdCopyManagerDetailLoading", "经理详情加载中");

    public static string SupplementLoading =>
        UiMessages.Get("FdCopySupplementLoading", "补充数据加载中");

    public static string SupplementLoaded =>
        UiMessages.Get("FdCopySupplementLoaded", "补充数据已加载");

    public static string SupplementMissing =>
        UiMessages.Get("FdCopySupplementMissing", "补充数据暂缺");

    public static string EducationUnknown =>
        UiMessages.Get("FdCopyEducationUnknown", "学历：未知");

    public static string GenderUnknown =>
        UiMessages.Get("FdCopyGenderUnknown", "性别：未知");

    public static string StatusUnknown =>
        UiMessages.Get("FdCopyStatusUnknown", "状态：未知");

    public static string Loading =>
        UiMessages.Get("FdCopyLoading", "加载");

    public static string NoneYet =>
        UiMessages.Get("FdCopyNoneYet", "暂无");

    /// <summary>
    /// The code fills {0} and the name fills {1}. A template without {1} simply omits the name,
    /// while a template that uses {2} or higher makes string.Format throw FormatException.
    /// </summary>
    public static string FormatLoadingBoard(string code, string name)
    {
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCopyFormatLoadingBoard", "正在加载：{0} {1}"), code, name);
    }
    /// <summary>
    /// Takes the same two-placeholder shape as FormatLoadingBoard, with fund code first and fund
    /// name second.
    /// </summary>
    public static string FormatDetailLoaded(string fundCode, string fundName)
    {
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCopyFormatDetailLoaded", "详情已加载：{0} {1}"), fundCode, fundName);
    }
    /// <summary>
    /// Each single-value formatter inserts its text as given, with no trimming and no empty check.
    /// Callers pass placeholder text such as NoneYet themselves when a field is missing.
    /// </summary>
    public static string FormatTenure(string text)
    {
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCopyFormatTenure", "任职：{0}"), text);
    }
    public static string FormatStatus(string text)
    {
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCopyFormatStatus", "状态：{0}"), text);
    }
    public static string FormatGender(string text)
    {
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCopyFormatGender", "性别：{0}"), text);
    }
    public static string FormatEducation(string text)
    {
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCopyFormatEducation", "学历：{0}"), text);
    }
    public static string FormatBiography(string text)
    {
        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCopyFormatBiography", "简介：{0}"), text);
    }
}
