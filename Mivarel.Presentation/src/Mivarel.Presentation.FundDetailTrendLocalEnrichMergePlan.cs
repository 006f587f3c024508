/*
 * Bundles three booleans into one immutable value that compares by field.
 */
namespace Mivarel.Presentation;

public readonly record struct FundDetailTrendLocalEnrichMergePlan(bool MergeHoleRows, bool MergeTailRows, bool RemoteFetched);
