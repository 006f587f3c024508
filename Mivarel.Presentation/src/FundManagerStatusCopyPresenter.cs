/*
 * Gives the status text for manager screens. Portrait, list and company-profile messages come from
 * their own UiMessages keys. The retry and load-failure texts are forwarded from
 * AccountStatusCopyPresenter, so a change there also changes these screens.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>基金经理领域状态文案。</summary>
public static class FundManagerStatusCopyPresenter
{
    public static string PortraitLoading
        => UiMessages.Get("FundManagerPortraitLoading", "正在加载经理画像…");

    public static string ListLoadFailed
        => UiMessages.Get("FundManagerListLoadFailed", "基金经理列表加载失败，请点击重试");

    public static string RetryAction => AccountStatusCopyPresenter.RetryAction;
    public static string LoadFailedRetry => AccountStatusCopyPresenter.LoadFailedRetry;

    public static string CompanyProfileMissing
        => UiMessages.Get("FundCompanyProfileMissing", "暂无公司扩展画像。");

    public static string FormatLoadFailedDetail(string detail)
        => AccountStatusCopyPresenter.FormatLoadFailedDetail(detail);
}
