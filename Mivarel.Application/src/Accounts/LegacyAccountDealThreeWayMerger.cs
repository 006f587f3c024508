/*
 * Merges three copies of an account's deal list (base, local, remote) deal by deal. Each list is
 * indexed by content key, and the union of keys gets shared ids. Each key is then decided from
 * which copies hold it and whether their payloads match each other or the base. Keys that both
 * sides changed differently become conflicts; ApplyConflictChoices later adds the chosen side, and
 * RemapDealIds assigns the final ids with related links carried over.
 */
namespace Mivarel.Application.Accounts;

/// <summary>
/// 账户 .dat 交易逐笔三方合并。
/// </summary>
public static class LegacyAccountDealThreeWayMerger
{
    /// <summary>
    /// Each deal is matched across base, local and remote by its content key. Only payload fields
    /// (fee, remark, extra data) can differ under one key. Result IDs are renumbered 1..n when there
    /// are no conflicts; otherwise ApplyConflictChoices renumbers them.
    /// </summary>
    public static LegacyAccountDealMergeResult Merge(
        uint accountId,
        string accountName,
        IReadOnlyList<LegacyAccountDealRecord> baseDeals,
        IReadOnlyList<LegacyAccountDealRecord> localDeals,
        IReadOnlyList<LegacyAccountDealRecord> remoteDeals,
        IReadOnlySet<string> localTombstones)
    {
        ArgumentNullException.ThrowIfNull(localDeals);
        ArgumentNullException.ThrowIfNull(remoteDeals);

        // Index keeps the first deal for each key, so later deals with the same content in one
        // list are dropped.
        var baseIndex = Index(baseDeals);
        var localIndex = Index(localDeals);
        var remoteIndex = Index(remoteDeals);
        // A null tombstone set counts as empty, and the copy always compares keys ordinally.
        var tombstones = localTombstones is null
            ? new HashSet<string>(StringComparer.Ordinal)
            : new HashSet<string>(localTombstones, StringComparer.Ordinal);

        var keys = new HashSet<string>(StringComparer.Ordinal);
        foreach (var key in baseIndex.Keys)
        {
            keys.Add(key);
        }

        foreach (var key in localIndex.Keys)
        {
            keys.Add(key);
        }

        foreach (var key in remoteIndex.Keys)
        {
            keys.Add(key);
        }

        // Local and remote deals get one shared id per key, in their prior id order, with related
        // ids carried over by key.
        var globalIds = keys
            .OrderBy(k => localIndex.TryGetValue(k, out var l) ? l.DealId
                : remoteIndex.TryGetValue(k, out var r) ? r.DealId : 0)
            .ThenBy(k => k, StringComparer.Ordinal)
            .Select((k, i) => (Key: k, Id: i + 1))
            .ToDictionary(p => p.Key, p => p.Id, StringComparer.Ordinal);
        // Keys held only by base get the sort value 0 and so come first in the id order. Base
        // deals keep their old ids, which PayloadEquals never looks at.
        localIndex = Relink(localIndex, globalIds);
        remoteIndex = Relink(remoteIndex, globalIds);

        var merged = new List<LegacyAccountDealRecord>();
        var conflicts = new List<AccountDealSyncConflict>();
        var conflictSequence = 0;

        // Keys are walked in ordinal order, so merged output and conflict numbering follow key
        // order, not trade order.
        foreach (var key in keys.OrderBy(k => k, StringComparer.Ordinal))
        {
            var existed = baseIndex.TryGetValue(key, out var baseDeal);
            var hasLocal = localIndex.TryGetValue(key, out var localDeal);
            var hasRemote = remoteIndex.TryGetValue(key, out var remoteDeal);
            var tombstoned = tombstones.Contains(key);

            if (hasLocal && hasRemote)
            {
                // Equal payloads: take local, which after Relink already carries the shared id.
                if (LegacyAccountDealContentKey.PayloadEquals(localDeal, remoteDeal))
                {
                    merged.Add(CloneWithRelated(localDeal!));
                    continue;
                }

                // If both remarks start with the fixed fix-up prefix and the fee and data fields
                // match, remote is taken without a conflict.
                if (TryResolveNegFixupMarkerConflict(localDeal!, remoteDeal!, out var negFixupMerged))
                {
                    merged.Add(CloneWithRelated(negFixupMerged));
                    continue;
                }

                // The side that still equals base did not change, so the other side's edit wins.
                // With no base copy, or when both sides changed, control falls through to a
                // conflict.
                if (existed)
                {
                    var localSame = LegacyAccountDealContentKey.PayloadEquals(localDeal, baseDeal);
                    var remoteSame = LegacyAccountDealContentKey.PayloadEquals(remoteDeal, baseDeal);
                    if (localSame && !remoteSame)
                    {
                        merged.Add(CloneWithRelated(remoteDeal!));
                        continue;
                    }

                    if (!localSame && remoteSame)
                    {
                        merged.Add(CloneWithRelated(localDeal!));
                        continue;
                    }
                }

                // Conflict ids count from 1 per call, e.g. c7_1 and c7_2 for account 7. The deal
                // stays out of merged until a choice is applied.
                conflictSequence++;
                conflicts.Add(new AccountDealSyncConflict(
                    $"c{accountId}_{conflictSequence}",
                    accountId,
                    accountName,
                    key,
                    localDeal!,
                    remoteDeal!,
                    LegacyAccountDealContentKey.BuildSummary(localDeal!)));
                continue;
            }

            // Only local has the key. If base had it, remote deleted it, so it is kept only when
            // local edited it since base. If base lacked it, it is a new local deal unless
            // tombstoned.
            if (hasLocal && !hasRemote)
            {
                if (existed)
                {
                    if (!LegacyAccountDealContentKey.PayloadEquals(localDeal, baseDeal))
                    {
                        merged.Add(CloneWithRelated(localDeal!));
                    }
                }
                else if (!tombstoned)
                {
                    merged.Add(CloneWithRelated(localDeal!));
                }

                continue;
            }

            // Only remote has the key. It is dropped when base had it unchanged (local deleted it)
            // and kept when remote edited it or it is new. Keys held by neither side reach no
            // branch and are dropped.
            if (!hasLocal && hasRemote && !tombstoned)
            {
                if (existed)
                {
                    if (!LegacyAccountDealContentKey.PayloadEquals(remoteDeal, baseDeal))
                    {
                        merged.Add(CloneWithRelated(remoteDeal!));
                    }
                }
                else
                {
                    merged.Add(CloneWithRelated(remoteDeal!));
                }
            }
        }

        // With conflicts, merged deals keep their shared ids, with gaps where conflicted keys sit,
        // until ApplyConflictChoices renumbers them.
        return new LegacyAccountDealMergeResult(conflicts.Count == 0 ? RemapDealIds(merged) : merged, conflicts);
    }

    public static IReadOnlyList<LegacyAccountDealRecord> ApplyConflictChoices(
        LegacyAccountDealMergeResult merge,
        IReadOnlyDictionary<string, AccountDealConflictChoice> choices)
    {
        ArgumentNullException.ThrowIfNull(merge);
        ArgumentNullException.ThrowIfNull(choices);

        var result = new List<LegacyAccountDealRecord>(merge.MergedDeals);
        foreach (var conflict in merge.Conflicts)
        {
            // A conflict with no entry in choices falls back to KeepLocal; any choice other than
            // KeepRemote also keeps local.
            if (!choices.TryGetValue(conflict.ConflictId, out var choice))
            {
                choice = AccountDealConflictChoice.KeepLocal;
            }

            var chosen = choice == AccountDealConflictChoice.KeepRemote
                ? CloneWithRelated(conflict.RemoteDeal)
                : CloneWithRelated(conflict.LocalDeal);
            result.Add(chosen);
        }

        // Chosen deals were appended at the end; RemapDealIds re-sorts by trade date, type and
        // fund, so append order matters only for ties.
        return RemapDealIds(result);
    }

    private static bool TryResolveNegFixupMarkerConflict(
        LegacyAccountDealRecord local,
        LegacyAccountDealRecord remote,
        out LegacyAccountDealRecord resolved)
    {
        resolved = null!;

        if (!IsNegFixupMarker(local.Remark) || !IsNegFixupMarker(remote.Remark))
        {
            return false;
        }

        if (local.DealFee != remote.DealFee
            || local.FeeRate != remote.FeeRate
            || local.Data4 != remote.Data4
            || local.Data5 != remote.Data5
            || local.Data6 != remote.Data6)
        {
            return false;
        }

        // SplitProp and the remark text are not compared here, so the remote values of both
        // survive.
        resolved = remote;
        return true;
    }

    /// <summary>
    /// A null remark and leading whitespace are tolerated; the match is an ordinal prefix test.
    /// </summary>
    private static bool IsNegFixupMarker(string? remark) =>
        (remark ?? string.Empty).TrimStart()
            .StartsWith("负份额清洗补差", StringComparison.Ordinal);

    private static Dictionary<string, LegacyAccountDealRecord> Index(IReadOnlyList<LegacyAccountDealRecord>? deals)
    {
        var map = new Dictionary<string, LegacyAccountDealRecord>(StringComparer.Ordinal);
        if (deals is null)
        {
            return map;
        }

        foreach (var deal in deals)
        {
            var key = LegacyAccountDealContentKey.Build(deal);
            map.TryAdd(key, deal);
        }

        return map;
    }

    private static Dictionary<string, LegacyAccountDealRecord> Relink(
        Dictionary<string, LegacyAccountDealRecord> index,
        Dictionary<string, int> globalIds)
    {
        // Maps each old DealId to its key, with the first deal winning when ids repeat. This lets
        // RelatedDealId be followed to the partner's key and then to its shared id; links to a
        // deal not in the same list become 0.
        var keyById = new Dictionary<int, string>();
        foreach (var (key, deal) in index)
        {
            keyById.TryAdd(deal.DealId, key);
        }

        return index.ToDictionary(
            p => p.Key,
            p => p.Value with
            {
                DealId = globalIds[p.Key],
                RelatedDealId = p.Value.RelatedDealId > 0 && keyById.TryGetValue(p.Value.RelatedDealId, out var related)
                    ? globalIds[related]
                    : 0,
            },
            StringComparer.Ordinal);
    }

    /// <summary>
    /// with { } makes a shallow copy of the record, so the output does not share the input
    /// instances.
    /// </summary>
    private static LegacyAccountDealRecord CloneWithRelated(LegacyAccountDealRecord d) => d with { };

    /// <summary>
    /// 按 (交易日, 交易类型, 基金代码) 重排并连续写 DealId（1…n）；RelatedDealId 随 remap。
    /// </summary>
    public static IReadOnlyList<LegacyAccountDealRecord> RemapDealIds(IReadOnlyList<LegacyAccountDealRecord> deals)
    {
        // Empty input returns an empty array rather than a new list.
        if (deals.Count == 0)
        {
            return Array.Empty<LegacyAccountDealRecord>();
        }

        // Ties on date, type and fund fall back to the old DealId, so the same input always sorts
        // the same way.
        var sorted = deals
            .OrderBy(d => d.TradeDate)
            .ThenBy(d => d.DealType)
            .ThenBy(d => d.FundCode, StringComparer.OrdinalIgnoreCase)
            .ThenBy(d => d.DealId)
            .ToList();

        // Example: old ids 5 and 3, where deal 3 has the earlier trade date, give idMap {3→1,
        // 5→2}, so a deal related to 5 now points to 2. Old ids of zero or below are never mapped,
        // and a repeated old id maps to its first position.
        var idMap = new Dictionary<int, int>();
        for (var i = 0; i < sorted.Count; i++)
        {
            var oldId = sorted[i].DealId;
            if (oldId > 0 && !idMap.ContainsKey(oldId))
            {
                idMap[oldId] = i + 1;
            }
        }

        var remapped = new List<LegacyAccountDealRecord>(sorted.Count);
        for (var i = 0; i < sorted.Count; i++)
        {
            var d = sorted[i];
            var newRelated = 0;
            // A related id missing from idMap, such as a partner dropped in the merge, is cleared
            // to 0.
            if (d.RelatedDealId > 0 && idMap.TryGetValue(d.RelatedDealId, out var newRelated0))
            {
                newRelated = newRelated0;
            }

            remapped.Add(d with { DealId = i + 1, RelatedDealId = newRelated });
        }

        return remapped;
    }
}
