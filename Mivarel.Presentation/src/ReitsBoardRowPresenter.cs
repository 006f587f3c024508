/*
 * A row counts as REITS if IsReits accepts its invest type and style together, or accepts the
 * display invest type alone with a null style.
 */
namespace Mivarel.Presentation;

/// <summary>启动页 REITS 榜行业态过滤（与 <see cref="Mivarel.Application.StartupBoardLifecycleFilter.IsReits" /> 口径一致）。</summary>
public static class ReitsBoardRowPresenter
{
    public static bool Matches(string? investType, string? investStyle, string? displayInvestType)
        => Application.StartupBoardLifecycleFilter.IsReits(investType, investStyle)
           || Application.StartupBoardLifecycleFilter.IsReits(displayInvestType, null);
}
