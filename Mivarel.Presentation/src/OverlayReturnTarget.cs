namespace Mivarel.Presentation;

/// <summary>
/// Which list an overlay returns to after closing; None (0) means no target.
/// </summary>
public enum OverlayReturnTarget
{
    None,
    ManagerList,
    CompanyList
}
