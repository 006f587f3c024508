/*
 * Immutable records for one compare-matrix column and one rendered cell.
 */
namespace Mivarel.Presentation;

public sealed record FundCompareMatrixColumn(string Key, string Label, bool HigherIsBetter);

public sealed record FundCompareMatrixCellVm(string Text, bool IsBest, FundCompareValueTone Tone);
