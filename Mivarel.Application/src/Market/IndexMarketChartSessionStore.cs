/*
 * Keeps recent chart sessions in memory under both an item cap and a byte cap, and evicts the
 * least recently used entry first. A dictionary maps each key's string form to a node in a linked
 * list; the head of that list is the entry most recently read or written, and _totalBytes holds
 * the sum of the stored EstimatedBytes. All of this shared state is read or changed only while
 * holding a lock on _gate. TryWrite checks the session, fills in a missing byte estimate, and then
 * either replaces the existing entry, which needs a higher WriteSequence, or inserts at the head
 * after evicting from the tail. TryGet checks the session again on each read and evicts any entry
 * that fails.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Application.Market
{
    /// <summary>
    /// Workspace 级只读会话快照库：条数 + 字节双预算 LRU。
    /// 仅中间层快照；主请求仍以 IndexMarketChartSeriesStore 为权威。
    /// </summary>
    public sealed class IndexMarketChartSessionStore
    {
        private readonly int _maxItems;
        private readonly long _maxBytes;
        private readonly object _gate = new object();
        private readonly Dictionary<string, LinkedListNode<Entry>> _map =
            new(StringComparer.Ordinal);
        private readonly LinkedList<Entry> _lru = new();
        private long _totalBytes;
        /// <summary>
        /// Increments on each hit or write and is stamped onto the entry; eviction order itself
        /// comes from list position, not from this number.
        /// </summary>
        private long _accessSequence;

        public IndexMarketChartSessionStore(int maxItems = 8, long maxBytes = 64L * 1024 * 1024)
        {
            // A non-positive argument falls back to the default of 8 items or 64 MiB.
            _maxItems = maxItems > 0 ? maxItems : 8;
            _maxBytes = maxBytes > 0 ? maxBytes : 64L * 1024 * 1024;
        }

        public int Count
        {
            get
            {
                lock (_gate)
                {
                    return _map.Count;
                }
            }
        }

        public long TotalBytes
        {
            get
            {
                lock (_gate)
                {
                    return _totalBytes;
                }
            }
        }

        public bool TryGet(IndexMarketChartSessionKey key, out IndexMarketChartSession? session)
        {
            session = null;
            // An empty key returns false before the lock is taken.
            if (key.IsEmpty)
            {
                return false;
            }

            // The lookup uses the key's string form, but IsValidForRead also checks Key.Equals, so
            // an entry whose string matches while its key differs is evicted instead of being
            // returned.
            var mapKey = key.ToString();
            lock (_gate)
            {
                if (!_map.TryGetValue(mapKey, out var node))
                {
                    return false;
                }

                var candidate = node.Value.Session;
                if (!IsValidForRead(candidate, key))
                {
                    EvictNodeUnderLock(node);
                    return false;
                }

                _accessSequence++;
                node.Value.AccessSequence = _accessSequence;
                // Moving the node to the head makes it the last candidate for eviction.
                _lru.Remove(node);
                _lru.AddFirst(node);

                session = candidate;
                return true;
            }
        }

        /// <summary>
        /// Every rejection returns false rather than throwing, and the store is left unchanged.
        /// </summary>
        public bool TryWrite(IndexMarketChartSession session)
        {
            if (session == null || session.Key.IsEmpty)
            {
                return false;
            }
            if (session.SchemaVersion != IndexMarketChartSessionCapture.SchemaVersion)
            {
                return false;
            }
            if (session.ViewStart < 0 || session.ViewCount < 0)
            {
                return false;
            }
            if (!IsSeriesLengthConsistent(session))
            {
                return false;
            }
            if (!IsViewWithinSeries(session))
            {
                return false;
            }

            var bytes = session.EstimatedBytes;
            // A missing estimate is computed and copied into the record, so the stored
            // EstimatedBytes is exactly what gets added to _totalBytes and later subtracted on
            // eviction.
            if (bytes <= 0)
            {
                bytes = IndexMarketChartSessionCapture.EstimateBytes(session.Series, session.Indicators);
                session = session with { EstimatedBytes = bytes };
            }
            // A session larger than the whole budget can never fit.
            if (bytes > _maxBytes)
            {
                return false;
            }

            var mapKey = session.Key.ToString();

            lock (_gate)
            {
                if (_map.TryGetValue(mapKey, out var existing))
                {
                    var oldSeq = existing.Value.Session.WriteSequence;
                    // Only a strictly newer WriteSequence replaces an entry, so an equal or older
                    // write that arrives late cannot overwrite newer data.
                    if (session.WriteSequence <= oldSeq)
                    {
                        return false;
                    }

                    // Replacement is charged only the size difference, and no eviction is tried
                    // when it grows too much; for example, a total of 60 MiB, an old size of 4 MiB
                    // and a new size of 10 MiB gives 60 + 6 = 66 > 64, so the write is rejected
                    // and the old entry is kept.
                    var delta = bytes - existing.Value.Session.EstimatedBytes;
                    if (_totalBytes + delta > _maxBytes)
                    {
                        return false;
                    }

                    _totalBytes += delta;
                    existing.Value.Session = session;
                    _accessSequence++;
                    existing.Value.AccessSequence = _accessSequence;
                    _lru.Remove(existing);
                    _lru.AddFirst(existing);
                    return true;
                }

                // The byte check runs before any eviction, so eviction below frees only item
                // slots; a new session that would fit only by dropping older entries is rejected.
                if (_totalBytes + bytes > _maxBytes)
                {
                    return false;
                }

                // Entries are evicted from the tail until there is room below the item cap.
                while (_map.Count >= _maxItems && _lru.Last != null)
                {
                    EvictNodeUnderLock(_lru.Last);
                }

                // Both caps are checked again after eviction.
                if (_map.Count >= _maxItems || _totalBytes + bytes > _maxBytes)
                {
                    return false;
                }

                _accessSequence++;
                var entry = new Entry(mapKey, session, _accessSequence);
                var newNode = _lru.AddFirst(entry);
                _map[mapKey] = newNode;
                _totalBytes += bytes;
                return true;
            }
        }

        /// <summary>
        /// Does nothing for an empty key or an absent key.
        /// </summary>
        public void Invalidate(IndexMarketChartSessionKey key)
        {
            if (key.IsEmpty)
            {
                return;
            }

            var mapKey = key.ToString();
            lock (_gate)
            {
                if (!_map.TryGetValue(mapKey, out var node))
                {
                    return;
                }
                EvictNodeUnderLock(node);
            }
        }

        /// <summary>
        /// _accessSequence is not reset, so stamps keep increasing after a clear.
        /// </summary>
        public void Clear()
        {
            lock (_gate)
            {
                _map.Clear();
                _lru.Clear();
                _totalBytes = 0;
            }
        }

        /// <summary>
        /// The caller must hold _gate; the bytes subtracted equal those added when this session was
        /// stored.
        /// </summary>
        private void EvictNodeUnderLock(LinkedListNode<Entry> node)
        {
            _lru.Remove(node);
            _map.Remove(node.Value.MapKey);
            _totalBytes -= node.Value.Session.EstimatedBytes;
        }

        private static bool IsValidForRead(IndexMarketChartSession session, IndexMarketChartSessionKey key)
        {
            if (session.SchemaVersion != IndexMarketChartSessionCapture.SchemaVersion)
            {
                return false;
            }
            if (!session.Key.Equals(key))
            {
                return false;
            }
            return IsSeriesLengthConsistent(session) && IsViewWithinSeries(session);
        }

        private static bool IsSeriesLengthConsistent(IndexMarketChartSession session)
        {
            var s = session.Series;
            // A daily series skips the length checks.
            if (s.DailyBars.Length > 0)
            {
                return true;
            }

            // For a minute series with n prices, MinuteKeys and Volumes must each be either empty
            // or exactly n long, and the other arrays are not checked; 240 prices with 239 minute
            // keys fails.
            var n = s.Prices.Length;
            if (n <= 0)
            {
                return true;
            }
            if (s.MinuteKeys.Length > 0 && s.MinuteKeys.Length != n)
            {
                return false;
            }
            if (s.Volumes.Length > 0 && s.Volumes.Length != n)
            {
                return false;
            }
            return true;
        }

        private static bool IsViewWithinSeries(IndexMarketChartSession session)
        {
            // The series length is the longer of daily bars and prices; an empty series accepts
            // only a view of 0 items at 0.
            var len = Math.Max(session.Series.DailyBars.Length, session.Series.Prices.Length);
            if (len <= 0)
            {
                return session.ViewStart == 0 && session.ViewCount == 0;
            }
            if (session.ViewStart >= len)
            {
                return false;
            }
            // The sum is widened to long so a large ViewCount cannot overflow; with a length of
            // 100, a view starting at 90 may hold 10 items but not 11, and a count of 0 is
            // accepted while ViewStart < len.
            if ((long)session.ViewStart + session.ViewCount > len)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Session and AccessSequence are mutable so a replacement keeps the same list node, and
        /// MapKey lets eviction remove the dictionary entry using only the node.
        /// </summary>
        private sealed class Entry
        {
            public Entry(string mapKey, IndexMarketChartSession session, long accessSequence)
            {
                MapKey = mapKey;
                Session = session;
                AccessSequence = accessSequence;
            }

            public string MapKey { get; }
            public IndexMarketChartSession Session { get; set; }
            public long AccessSequence { get; set; }
        }
    }
}
