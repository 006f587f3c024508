using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// 详情区侧栏/底栏折叠条的角标文案。
/// </summary>
public static class FundDetailChromeCollapseStripCopyPresenter
{
    /// <summary>右侧展示侧栏竖条的「展开/显示」角标文案（右缘）。</summary>
    public static string ShowRight => Mivarel.Application.Ui.UiMessages.Get("FundDetailChromeCollapseStripShowRight", "显示右边信息栏");

    /// <summary>右侧侧栏可见时竖条的「收起/隐藏」角标文案（右缘）。</summary>
    public static string HideRight => Mivarel.Application.Ui.UiMessages.Get("FundDetailChromeCollapseStripHideRight", "隐藏右边信息栏");

    /// <summary>底部其他信息栏不可见时的角标文案（底缘水平条）。</summary>
    public static string ShowBottom => Mivarel.Application.Ui.UiMessages.Get("FundDetailChromeCollapseStripShowBottom", "显示下边信息栏");

    /// <summary>底部其他信息栏可见时的角标文案（底缘水平条）。</summary>
    public static string HideBottom => Mivarel.Application.Ui.UiMessages.Get("FundDetailChromeCollapseStripHideBottom", "隐藏下边信息栏");
}
