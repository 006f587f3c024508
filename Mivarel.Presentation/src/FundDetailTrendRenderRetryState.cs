/*
 * Counts the render retries left while layout is not ready. Set replaces the budget, Raise only
 * lifts it to a floor, and TryConsume spends one per call until the budget reaches zero.
 */
namespace Mivarel.Presentation;

/// <summary>布局未就绪时的重试预算（渲染生命周期）。</summary>
public sealed class FundDetailTrendRenderRetryState
{
    public int Budget { get; private set; }

    public void Set(int budget) => Budget = budget;

    public void Raise(int floor) => Budget = FundDetailTrendRenderRetryPresenter.RaiseBudget(Budget, floor);

    /// <summary>消耗一次重试; 返回是否允许再次调度。</summary>
    public bool TryConsume()
    {
        if (Budget <= 0)
            return false;

        Budget--;
        return true;
    }
}
