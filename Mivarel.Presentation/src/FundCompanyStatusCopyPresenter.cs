/*
 * Supplies status texts for fund-company loading, failure, empty and missing-profile states. Some
 * are looked up through UiMessages with a Chinese default. The retry action, the load-failed text
 * and the failure-detail format come from AccountStatusCopyPresenter, so they read the same as the
 * account screens.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundCompanyStatusCopyPresenter
{
    public static string PortraitLoading =>
        UiMessages.Get("FundCompanyPortraitLoading", "正在加载公司画像…");

    public static string ListLoadFailed =>
        UiMessages.Get("FundCompanyListLoadFailed", "基金公司列表加载失败，请点击重试");

    public static string RetryAction => AccountStatusCopyPresenter.RetryAction;

    public static string EmptyZeroOk =>
        UiMessages.Get("FundCompanyEmptyZeroOk", "0 条（接口正常）");

    public static string LoadFailedRetry => AccountStatusCopyPresenter.LoadFailedRetry;

    public static string ProfileMissing =>
        UiMessages.Get("FundCompanyProfileMissing", "暂无公司扩展画像。");

    public static string FormatLoadFailedDetail(string? detail)
        => AccountStatusCopyPresenter.FormatLoadFailedDetail(detail);
}
