using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 子指标日线绘制上下文。
/// </summary>
public readonly record struct IndexMarketSubDailyContext(
    IReadOnlyList<IndexMarketOhlcBar> AllBars,
    int Start,
    int Count,
    double Width,
    double Height,
    double Slot,
    double BarWidth,
    IndexMarketSubIndicatorParams Params,
    IndexMarketSubIndicatorCaches Caches);
