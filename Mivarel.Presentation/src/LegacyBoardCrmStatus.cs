namespace Mivarel.Presentation;

/// <summary>
/// 盘面公司（CRM）端点的加载状态。
/// </summary>
public enum LegacyBoardCrmStatus
{
    Pending,
    Ready,
    Failed
}
