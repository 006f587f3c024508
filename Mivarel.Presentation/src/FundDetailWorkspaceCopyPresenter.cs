/*
 * Status-line text for the fund detail workspace: fixed strings for the nav-list states, plus
 * concatenating formatters for the count, open-failed and opened messages.
 */
namespace Mivarel.Presentation;

/// <summary>详情页工作区状态文案（与 Android FundDetailWorkspaceCopyPresenter 对齐）。</summary>
public static class FundDetailWorkspaceCopyPresenter
{
    public const string NavListLoadFailed = "详情右栏：净值列表加载失败";
    public const string NavListEmpty = "详情右栏：暂无净值列表";
    public const string NavListLoading = "详情右栏：净值列表加载中…";
    public const string Closed = "已关闭基金详情页";

    public static string FormatNavListCount(int count) =>
        "详情右栏：净值列表 " + count + " 条";

    /// <summary>
    /// A load failure takes priority over emptiness. When neither is set, the list is treated as
    /// still loading, so (false, false) returns the loading text.
    /// </summary>
    public static string FormatNavListEmpty(bool loadFailed, bool empty)
    {
        if (loadFailed)
        {
            return NavListLoadFailed;
        }

        return empty ? NavListEmpty : NavListLoading;
    }

    /// <summary>
    /// A null code, name or error concatenates as an empty string rather than throwing.
    /// </summary>
    public static string FormatOpenFailed(string code, string error) =>
        "打开基金详情失败：" + code + " " + error;

    public static string FormatOpened(string code, string name) =>
        "基金详情：" + code + " " + name;

    public static string FormatOpenedLocalFallback(string code, string name) =>
        "基金详情：" + code + " " + name + "（接口失败，使用本地数据）";

    public static string FormatOpenedRemote(string code, string name) =>
        "基金详情：" + code + " " + name + "（真实详情已加载）";
}
