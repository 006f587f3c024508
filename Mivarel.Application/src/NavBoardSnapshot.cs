/*
 * Immutable record bundling a nav board's availability, header and hint text, and its rows.
 */
using System.Collections.Generic;

namespace Mivarel.Application;

public sealed record NavBoardSnapshot(
    NavBoardAvailability Availability,
    string HeaderText,
    string HintText,
    IReadOnlyList<NavBoardRow> Rows);
