/*
 * Supplies the text shown by the startup progress display: short labels, one title per startup
 * step, status messages and formatted load results. Every member passes a resource key and a
 * Chinese default string to UiMessages.Get, and the static class keeps no state of its own.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>启动进度文案。</summary>
public static class StartupProgressCopyPresenter
{
    /// <summary>
    /// These are expression-bodied getters, so every read calls UiMessages.Get again rather than
    /// caching a value, and a change in the message source shows up on the next read.
    /// </summary>
    public static string InProgress => UiMessages.Get("StartupProgressInProgress", "进行中…");
    public static string Version => UiMessages.Get("StartupProgressVersion", "版本");
    public static string ShortName => UiMessages.Get("StartupProgressShortName", "简称");
    public static string MainType => UiMessages.Get("StartupProgressMainType", "主类型");
    public static string Profile => UiMessages.Get("StartupProgressProfile", "档案");
    public static string Company => UiMessages.Get("StartupProgressCompany", "公司");
    public static string Board => UiMessages.Get("StartupProgressBoard", "看板");
    public static string Menu => UiMessages.Get("StartupProgressMenu", "菜单");
    public static string Home => UiMessages.Get("StartupProgressHome", "首屏");
    public static string Valuation => UiMessages.Get("StartupProgressValuation", "估值");
    public static string Index => UiMessages.Get("StartupProgressIndex", "指数");
    public static string Rating => UiMessages.Get("StartupProgressRating", "评级");
    public static string Manager => UiMessages.Get("StartupProgressManager", "经理");
    public static string Account => UiMessages.Get("StartupProgressAccount", "账户");
    public static string Favorite => UiMessages.Get("StartupProgressFavorite", "自选");
    public static string Settings => UiMessages.Get("StartupProgressSettings", "设置");
    public static string Ready => UiMessages.Get("StartupProgressReady", "就绪");
    public static string FoundationReady => UiMessages.Get("StartupProgressFoundationReady", "基础数据就绪");
    public static string Foundation => UiMessages.Get("StartupProgressFoundation", "基础数据");
    public static string Ui => UiMessages.Get("StartupProgressUi", "界面");
    public static string MarketRating => UiMessages.Get("StartupProgressMarketRating", "行情评级");
    public static string Personal => UiMessages.Get("StartupProgressPersonal", "个人化");
    public static string Data => UiMessages.Get("StartupProgressData", "数据");
    public static string Market => UiMessages.Get("StartupProgressMarket", "行情");
    public static string Person => UiMessages.Get("StartupProgressPerson", "个人");

    /// <summary>
    /// Each Step member names one startup task, such as parsing the local net-value package version
    /// or warming the index quotes. All their keys share the StartupProgressStep prefix.
    /// </summary>
    public static string StepParseNavBinVersion => UiMessages.Get("StartupProgressStepParseNavBinVersion", "解析本地净值包版本");
    public static string StepLoadShortNames => UiMessages.Get("StartupProgressStepLoadShortNames", "加载基金简称");
    public static string StepLoadMainTypes => UiMessages.Get("StartupProgressStepLoadMainTypes", "加载基金主类型");
    public static string StepLoadProfiles => UiMessages.Get("StartupProgressStepLoadProfiles", "加载基金档案");
    public static string StepLoadPublicCompanies => UiMessages.Get("StartupProgressStepLoadPublicCompanies", "加载公募公司");
    public static string StepWarmNavBoards => UiMessages.Get("StartupProgressStepWarmNavBoards", "预热最新/货币看板");
    public static string StepBuildChrome => UiMessages.Get("StartupProgressStepBuildChrome", "构建菜单与工具栏");
    public static string StepBindHomeBoard => UiMessages.Get("StartupProgressStepBindHomeBoard", "绑定首屏看板");
    public static string StepWarmRealtime => UiMessages.Get("StartupProgressStepWarmRealtime", "预热实时估值");
    public static string StepWarmIndex => UiMessages.Get("StartupProgressStepWarmIndex", "预热指数行情");
    public static string StepWarmFundRating => UiMessages.Get("StartupProgressStepWarmFundRating", "预热基金评级");
    public static string StepWarmManagers => UiMessages.Get("StartupProgressStepWarmManagers", "预热基金经理列表");
    public static string StepWarmCompanies => UiMessages.Get("StartupProgressStepWarmCompanies", "预热基金公司列表");
    public static string StepWarmAccountUi => UiMessages.Get("StartupProgressStepWarmAccountUi", "预热账户界面");
    public static string StepWarmFavoriteBoard => UiMessages.Get("StartupProgressStepWarmFavoriteBoard", "预热自选看板");
    public static string StepWarmSettingsPlaceholder => UiMessages.Get("StartupProgressStepWarmSettingsPlaceholder", "预热设置与占位");

    /// <summary>
    /// These are status lines for outcomes rather than for steps. The default text of
    /// FoundationIncomplete says that at least one of names, meta, Latest or Money failed.
    /// </summary>
    public static string LocalNavUnavailable => UiMessages.Get("StartupProgressLocalNavUnavailable", "本地净值包不可用。");
    public static string FoundationIncomplete => UiMessages.Get("StartupProgressFoundationIncomplete", "基础二进制数据包未完整就绪（names/meta/Latest/Money 至少一项失败）");
    public static string FoundationReadyDone => UiMessages.Get("StartupProgressFoundationReadyDone", "基础数据已就绪");
    public static string NavUpdated => UiMessages.Get("StartupProgressNavUpdated", "净值已更新");

    /// <summary>
    /// A null version is replaced by an empty string before formatting, so with the default
    /// template the result is "版本 " with a trailing space. Formatting here uses the current
    /// culture, unlike the invariant-culture log line built for the overlay assert.
    /// </summary>
    public static string FormatActiveVersion(string version)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("StartupProgressActiveVersion", "版本 {0}"), version ?? string.Empty);

    /// <summary>
    /// The count goes into {0} and the elapsed milliseconds into {1}. With the default template,
    /// 1200 names loaded in 35 ms read "已装入 1200 条简称（35 ms）". FormatMetaLoaded and
    /// FormatProfileLoaded follow the same two-slot shape.
    /// </summary>
    public static string FormatNamesLoaded(int count, long elapsedMs)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("StartupProgressNamesLoaded", "已装入 {0} 条简称（{1} ms）"), count, elapsedMs);

    public static string FormatMetaLoaded(int count, long elapsedMs)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("StartupProgressMetaLoaded", "已装入 {0} 条主类型（{1} ms）"), count, elapsedMs);

    public static string FormatProfileLoaded(int count, long elapsedMs)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("StartupProgressProfileLoaded", "已装入 {0} 条档案（{1} ms）"), count, elapsedMs);

    /// <summary>
    /// Only the elapsed time is reported, because the default text covers an older package without
    /// profile.bin, where there is no count to show.
    /// </summary>
    public static string FormatProfileMissing(long elapsedMs)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("StartupProgressProfileMissing", "旧包无 profile.bin（{0} ms）"), elapsedMs);

    /// <summary>
    /// The message is placed unchanged after the "档案软跳过：" prefix of the default template. Unlike
    /// FormatActiveVersion, no null substitution is done here.
    /// </summary>
    public static string FormatProfileSoftSkip(string message)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("StartupProgressProfileSoftSkip", "档案软跳过：{0}"), message);
}
