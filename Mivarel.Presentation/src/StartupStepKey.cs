/*
 * Seventeen steps; LoadCompanies is numbered after Ready, so sorting by number does not give the
 * display order.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 启动步骤；显示顺序由 StartupProgressPresenter.OrderedKeys 决定。
/// </summary>
public enum StartupStepKey
{
    ResolveVersion,
    LoadNames,
    LoadMeta,
    LoadProfile,
    WarmBoards,
    PrepareChrome,
    BindHome,
    WarmGuzhi,
    WarmIndex,
    WarmRating,
    WarmManager,
    WarmCompany,
    WarmAccount,
    WarmFavorites,
    WarmSettings,
    Ready,
    LoadCompanies
}
