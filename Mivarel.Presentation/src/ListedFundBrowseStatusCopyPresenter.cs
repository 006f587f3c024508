/*
 * Supplies the browse list's load-failure, empty-state and retry texts. Each is looked up through
 * UiMessages by key, with a Chinese default passed alongside, and re-read on every access.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>场内列表空态/错误/重试文案。</summary>
public static class ListedFundBrowseStatusCopyPresenter
{
    public static string ListLoadFailed =>
        UiMessages.Get("ListedFundBrowseStatusListLoadFailed", "场内列表加载失败，请重试");

    public static string ListEmpty =>
        UiMessages.Get("ListedFundBrowseStatusListEmpty", "暂无场内基金数据");

    public static string RetryAction =>
        UiMessages.Get("ListedFundBrowseStatusRetryAction", "重试");
}
