namespace Mivarel.Presentation;

/// <summary>启动阶段标题与聚合状态（不含步骤明细）。</summary>
public sealed record StartupPhaseItem(string Title, StartupStepStatus Status);
