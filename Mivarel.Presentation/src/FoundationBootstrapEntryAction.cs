/*
 * Names the two ways the foundation data bootstrap can start.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基础数据引导的进入方式。
/// </summary>
public enum FoundationBootstrapEntryAction
{
    RunColdBootstrap,
    UsePendingHandoff
}
