namespace Mivarel.Presentation;

/// <summary>
/// Which surface a committed keypad selection opens.
/// </summary>
public enum FundKeypadOpenSelectionAction
{
    FundDetail,
    CompanyDetail,
    ManagerDetail,
    IndexSurface,
    ListedSurface,
    TabCommandBrowse
}
