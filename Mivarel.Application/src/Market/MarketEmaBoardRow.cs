/*
 * Holds one row of a market EMA board as an immutable positional record, with stance, EMA and MACD
 * labels, optional prices and flags.
 */
namespace Mivarel.Application.Market;

/// <summary>
/// Only the first five values are required; the rest default to empty, zero, false or null.
/// </summary>
public sealed record MarketEmaBoardRow(
    string Code,
    string Name,
    string Stance,
    string StanceReader,
    string EmaPosition,
    string Group = "",
    string MacdPosition = "",
    string MacdBias = "",
    decimal ChangePct = 0,
    decimal? LatestClose = null,
    decimal? Ema8 = null,
    decimal? Ema21 = null,
    decimal? Ema377 = null,
    string Ema8Over21Cross = "",
    int StanceScore = 0,
    string SignalNote = "",
    bool Broken377 = false,
    bool InDownChannel = false,
    string TopHint = "",
    string StructureEventDate = "",
    int? DaysInState = null);
