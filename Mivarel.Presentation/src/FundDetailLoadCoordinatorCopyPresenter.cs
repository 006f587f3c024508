using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Hint and status text shown when the fund-detail API fails; the fallback state stays on screen.
/// </summary>
public static class FundDetailLoadCoordinatorCopyPresenter
{
    public static string DetailUnavailableHint =>
        UiMessages.Get("FdLoadDetailUnavailableHint", "基金详情接口暂不可用，当前显示首页榜单与本地数据。");

    public static string FormatDetailApiFailed(string code, string name) =>
        string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("FdLoadDetailApiFailed", "{0} {1}：基金详情加载失败"), code, name);
}
