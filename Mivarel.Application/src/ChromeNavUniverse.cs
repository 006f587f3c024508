/*
 * Three NAV universes, plus presentation aliases that share the Public and Private values.
 */
namespace Mivarel.Application;

public enum ChromeNavUniverse
{
    Public = 0,
    Collective = 1,
    Private = 2,
    // 同值别名（表现层用词）。
    Shared = Private,
    MarketPreferred = Public,
    NavigationDefault = Public,
    Mivarel = Public,
}
