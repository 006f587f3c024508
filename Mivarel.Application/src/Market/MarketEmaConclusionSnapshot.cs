using System.Collections.Generic;

namespace Mivarel.Application.Market;

/// <summary>
/// 走 EMA 模型的市场结论快照聚合体。
/// </summary>
public sealed record MarketEmaConclusionSnapshot(
    bool Found,
    string TradeDate,
    string Regime,
    string RegimeReader,
    string YearThemeSummary,
    string OverviewSentence,
    string DriverSentence,
    IReadOnlyList<MarketEmaBoardRow> BullishTop,
    string Message = "",
    IReadOnlyList<MarketEmaBoardRow> MarketIndices = null,
    IReadOnlyList<MarketEmaBoardRow> Boards = null,
    IReadOnlyList<MarketEmaBoardRow> CatalogItems = null,
    IReadOnlyList<MarketEmaBoardRow> BearishTop = null,
    IReadOnlyList<MarketEmaBoardRow> GlobalItems = null,
    string MarketBroken377 = "",
    string MarketDownChannel = "",
    int BoardCount = 0,
    int CatalogItemCount = 0,
    int GlobalItemCount = 0,
    string GeneratedAt = "",
    string Source = "",
    IReadOnlyDictionary<string, int> StanceCounts = null);
