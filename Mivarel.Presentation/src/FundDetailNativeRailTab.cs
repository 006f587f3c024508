namespace Mivarel.Presentation;

/// <summary>
/// Right-rail tab of the native fund detail; SameCompany is the default tab.
/// </summary>
public enum FundDetailNativeRailTab
{
    SameCompany,
    NavList
}
