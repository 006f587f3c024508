/*
 * Keeps up to a set number of query results keyed by a query's cache id. A dictionary finds each
 * entry's node, and a linked list orders the nodes from most to least recently used. TryGet and
 * Put move the node they touch to the front. Put on a new id inserts the node and then evicts from
 * the back until the count fits the capacity, skipping the single id stored by Protect.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>页面重进时复用查询结果的 LRU 容量（与查询键构成 artifact 同形）。</summary>
public sealed class FundSeasonReportQueryCache
{
    private readonly int _capacity;
    /// <summary>
    /// Points each cache id at its node in _lru, so lookup, move-to-front and removal need no list
    /// scan.
    /// </summary>
    private readonly Dictionary<string, LinkedListNode<CacheNode>> _map = new(StringComparer.Ordinal);
    private readonly LinkedList<CacheNode> _lru = new();

    /// <summary>
    /// Holds at most one protected id. Each Protect call replaces it, and Protect(null) clears it.
    /// </summary>
    private string? _protectedCacheId;

    public FundSeasonReportQueryCache(int capacity = 8)
    {
        if (capacity < 1) throw new ArgumentOutOfRangeException(nameof(capacity));
        _capacity = capacity;
    }

    public int Count => _map.Count;

    public int Capacity => _capacity;

    /// <summary>标记仍被当前页面引用的条目，保护其不被逐出（会话生命周期见读模型）。</summary>
    public void Protect(FundSeasonReportQueryKey? key) => _protectedCacheId = key?.CacheId;

    public FundSeasonReportQueryCacheEntry? TryGet(FundSeasonReportQueryKey key)
    {
        if (!_map.TryGetValue(key.CacheId, out var node)) return null;

        _lru.Remove(node);
        _lru.AddFirst(node);
        return node.Value.Entry;
    }

    public void Put(FundSeasonReportQueryKey key, FundSeasonReportQueryCacheEntry entry)
    {
        ArgumentNullException.ThrowIfNull(entry);

        var cacheId = key.CacheId;
        if (_map.TryGetValue(cacheId, out var existing))
        {
            // An existing id gets a new node value and moves to the front. No eviction runs
            // because the count does not change.
            existing.Value = new CacheNode(cacheId, entry);
            _lru.Remove(existing);
            _lru.AddFirst(existing);
            return;
        }

        var created = new LinkedListNode<CacheNode>(new CacheNode(cacheId, entry));
        _lru.AddFirst(created);
        _map[cacheId] = created;
        // Eviction runs after insertion, so the new node can itself be evicted. For example, with
        // capacity 1, protected A and Put(B), the loop skips A at the back, reaches B and removes
        // it.
        EvictUntilWithinCapacity();
    }

    private void EvictUntilWithinCapacity()
    {
        while (_map.Count > _capacity)
        {
            var victim = _lru.Last;
            // Walks from the oldest node toward newer ones past the protected id. Only one id is
            // protected, so at most one node is skipped.
            while (victim != null && _protectedCacheId is not null
                && string.Equals(victim.Value.Id, _protectedCacheId, StringComparison.Ordinal))
                victim = victim.Previous;

            // Stops when no unprotected node remains, rather than looping with a null victim.
            if (victim == null) break;

            _lru.Remove(victim);
            _map.Remove(victim.Value.Id);
        }
    }

    private sealed class CacheNode
    {
        public CacheNode(string id, FundSeasonReportQueryCacheEntry entry)
        {
            Id = id;
            Entry = entry;
        }

        public string Id { get; }

        public FundSeasonReportQueryCacheEntry Entry { get; set; }
    }
}
