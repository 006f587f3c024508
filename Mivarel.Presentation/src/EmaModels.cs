using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// One row in the EMA page. It pairs a board with one MIVAREL that holds stocks
/// on that board, together with the overlap percentage.
/// </summary>
public sealed record EmaBoardMivarel(
    string BoardCode,
    string BoardName,
    string FundCode,
    string FundName,
    decimal OverlapPct);

/// <summary>
/// Groups the per-(Board, MIVAREL) rows into one card per board. Each card lists
/// every MIVAREL that holds stocks on that board.
/// </summary>
public sealed record EmaBoardMivarelGroup(
    string BoardCode,
    string BoardName,
    IReadOnlyList<EmaBoardMivarel> Funds);
