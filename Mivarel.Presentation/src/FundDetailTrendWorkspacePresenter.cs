/*
 * Keeps the trend host and the body area mutually exclusive. The state gets the visibility flag
 * and its negation.
 */
namespace Mivarel.Presentation;

/// <summary>走势 / 正文区域互斥展示。</summary>
public static class FundDetailTrendWorkspacePresenter
{
    public static FundDetailTrendWorkspaceState Build(bool isTrendHostVisible)
    {
        return new FundDetailTrendWorkspaceState(
            isTrendHostVisible,
            !isTrendHostVisible);
    }
}
