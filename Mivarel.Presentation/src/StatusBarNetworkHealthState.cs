/*
 * Online is 0 and so the default network state.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 状态栏网络健康状态。
/// </summary>
public enum StatusBarNetworkHealthState
{
    Online,
    Degraded,
    Reconnecting,
    Offline
}
