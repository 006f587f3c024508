namespace Mivarel.Presentation;

/// <summary>布局未就绪时的重试预算策略。</summary>
public static class FundDetailTrendRenderRetryPresenter
{
    /// <summary>需要延长重试窗口时，将预算提升到至少 <paramref name="floor"/>。</summary>
    public static int RaiseBudget(int currentBudget, int floor)
        => Math.Max(currentBudget, floor);
}
