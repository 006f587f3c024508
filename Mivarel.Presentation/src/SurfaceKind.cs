/*
 * Ten surface kinds; Nav is 0 and the default value.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 点击帧契约使用的页面类型。
/// </summary>
public enum SurfaceKind
{
    Nav,
    Listed,
    Index,
    Account,
    SeasonReport,
    PeHolders,
    FundDetail,
    FundAnnouncement,
    ResearchReport,
    Trend
}
