namespace Mivarel.Application.NavStore;

/// <summary>
/// 内置包 / 远端同步进度：百分比 + 阶段文案。
/// </summary>
public readonly record struct NavBinSyncProgressReport(int Percent, string Phase);
