/*
 * Looks up a sub-indicator's display title from the registry entry for its kind.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 指数详情子指标（MACD/KDJ/RSI）目录；标题取自注册表。
/// </summary>
public static class IndexMarketSubIndicatorCatalog
{
    public static string GetTitle(IndexMarketSubIndicatorKind kind) => IndexMarketSubIndicatorRegistry.Get(kind).Title;
}
