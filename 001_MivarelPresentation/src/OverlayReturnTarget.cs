namespace Mivarel.Presentation;

/// <summary>
/// 浮层关闭后返回的列表；None 为无返回目标。
/// </summary>
public enum OverlayReturnTarget
{
    None,
    ManagerList,
    CompanyList
}
