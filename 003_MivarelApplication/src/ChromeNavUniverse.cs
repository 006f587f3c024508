namespace Mivarel.Application;

/// <summary>
/// The values are set explicitly, so reordering the members does not renumber them.
/// </summary>
public enum ChromeNavUniverse
{
    Public = 0,
    Collective = 1,
    Private = 2,
    Shared = 3,
    MarketPreferred = 4,
    NavigationDefault = 5,
    Mivarel = 6,
    Etch = 7,
    Money = 8,
}
