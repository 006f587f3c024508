/*
 * Defines records for a bottom info table: column definitions, rows of cell text and label-value
 * pairs. Column alignment defaults to Center, and every flag defaults to false.
 */
namespace Mivarel.Presentation;

public enum FundDetailTableColumnAlign
{
    Left,
    Center,
    Right,
}

public sealed record FundDetailBottomInfoColumnDef(
    string Name,
    double Width,
    FundDetailTableColumnAlign Align = FundDetailTableColumnAlign.Center,
    bool IsNoWrap = false,
    bool FillRemaining = false,
    bool UseSignedColor = false);

public sealed record FundDetailBottomInfoTableRow(
    IReadOnlyList<string> Cells,
    bool IsHeader = false,
    bool IsZebraAlt = false);

public sealed record FundDetailBottomInfoKvItem(
    string Label,
    string Value);
