/*
 * Book-wide client count, AUM, and alert, warn and unspecified-risk counts.
 */
namespace Mivarel.Presentation;

public sealed record ClientBookSummary(
    int ClientCount,
    decimal TotalAum,
    string TotalAumText,
    int AlertCount,
    int WarnCount,
    int UnspecifiedRiskCount);
