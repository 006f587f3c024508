namespace Mivarel.Presentation;

/// <summary>
/// 窗口「非激活」时各后台观测 tick 的暂停决策。
/// <para>
/// 纯逻辑、无 UI 框架依赖，便于 ut 断言；配合 <see cref="UiCadenceScheduler"/>：
/// 本类管「是否暂停 / 是否运行基础 timer」，调度器管「注册/分发」。
/// </para>
/// </summary>
public static class UiCadenceIdlePausePresenter
{
    /// <summary>
    /// 是否应暂停：窗口当前非激活即暂停，恢复激活即继续。
    /// </summary>
    /// <param name="isDeactivated">当前窗口是否处于非激活状态。</param>
    public static bool ShouldPauseForActivationState(bool isDeactivated) => isDeactivated;

    /// <summary>
    /// 是否应运行基础 timer：仅当 timer 已存在且未暂停时为 true。
    /// </summary>
    /// <param name="timerExists">调用方维护的当前 timer 是否已创建。</param>
    /// <param name="isPaused">暂停输入。详见 <see cref="ShouldPauseForActivationState"/>。</param>
    public static bool ShouldRunBaseTimer(bool timerExists, bool isPaused) => timerExists && !isPaused;
}
