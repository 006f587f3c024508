/*
 * Holds the selected key and the current tab list for the category tab bar. A blank key is reset
 * to TabAll, and a null or empty tab list is reset to DefaultTabOrder.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>校准表分类 Tab 程序性状态（选中键 + 当前 tab 定义）</summary>
public sealed class GuZhiCategoryTabState
{
    /// <summary>当前选中的业务分类 Tab 键</summary>
    public string SelectedTabKey { get; set; } = "all";

    /// <summary>当前可选的业务分类 Tab 定义</summary>
    public IReadOnlyList<GuZhiBoardTabDefinition> Tabs { get; set; } = GuZhiBoardTabPresenter.DefaultTabOrder;

    public void ResetToAll()
    {
        SelectedTabKey = GuZhiBoardTabPresenter.TabAll;
    }

    public void SetSelectedTabKey(string? tabKey)
    {
        // Trimmed because MatchesSelectedTab compares row keys ordinally against the selected key.
        SelectedTabKey = string.IsNullOrWhiteSpace(tabKey) ? GuZhiBoardTabPresenter.TabAll : tabKey.Trim();
    }

    public void SetTabs(IReadOnlyList<GuZhiBoardTabDefinition>? tabs)
    {
        // Falls back to the defaults on null or empty input, so SetTabs never leaves the bar
        // without tabs.
        Tabs = tabs is { Count: > 0 } ? tabs : GuZhiBoardTabPresenter.DefaultTabOrder;
    }

    public void Clear()
    {
        SelectedTabKey = GuZhiBoardTabPresenter.TabAll;
        Tabs = GuZhiBoardTabPresenter.DefaultTabOrder;
    }
}
