/*
 * Five sub-chart indicators; Volume is member 0, so it is the default.
 */
namespace Mivarel.Presentation;

/// <summary>K 线下方副图指标（名称用作界面标签）。</summary>
public enum IndexMarketSubIndicatorKind
{
    Volume,
    Amount,
    Macd,
    Kdj,
    Rsi
}
