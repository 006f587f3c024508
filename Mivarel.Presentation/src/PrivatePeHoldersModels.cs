/*
 * Immutable rows for the private PE holders screen, one keyed by stock and one by product, each
 * with a hit count, a PctSum, status counts and holding lines.
 */
namespace Mivarel.Presentation;

public sealed record PrivatePeStockRow(
    string StockCode,
    string StockName,
    int HitCount,
    double PctSum,
    IReadOnlyList<PrivatePeStatusCount> StatusCounts,
    IReadOnlyList<PrivatePeHoldingLine> Holdings);

public sealed record PrivatePeProductGroupRow(
    string ProductRef,
    string ProductName,
    int HitCount,
    double PctSum,
    IReadOnlyList<PrivatePeStatusCount> StatusCounts,
    IReadOnlyList<PrivatePeHoldingLine> Holdings);
