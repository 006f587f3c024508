/*
 * Two fill bands between the moving averages: Bull is 0, Bear is 1.
 */
namespace Mivarel.Presentation;

/// <summary>双均线之间的填充带：多头 / 空头。</summary>
public enum IndexMarketMa2CrossBandKind
{
    Bull,
    Bear
}
