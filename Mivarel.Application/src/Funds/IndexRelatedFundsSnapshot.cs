/*
 * Immutable snapshot of index-related funds grouped by catalog, with version, counts and load
 * time; FundsByCatalog is never null.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Application.Funds;

/// <summary>
/// 与指数相关的基金快照。
/// </summary>
public sealed record IndexRelatedFundsSnapshot(
    string Version,
    string GeneratedAt,
    IReadOnlyDictionary<string, int> Counts,
    DateTimeOffset LoadedAt,
    IReadOnlyDictionary<string, IReadOnlyList<IndexRelatedFundEntry>>? Funds = null)
{
    /// <summary>
    /// Shared empty fallback; its keys compare ignoring case.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, IReadOnlyList<IndexRelatedFundEntry>> EmptyFunds =
        new Dictionary<string, IReadOnlyList<IndexRelatedFundEntry>>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Set once at construction from Funds, so a with-expression that changes Funds leaves this
    /// value unchanged.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<IndexRelatedFundEntry>> FundsByCatalog { get; } = Funds ?? EmptyFunds;
}
