/*
 * Stores manager profiles keyed by manager UID behind one lock, so each operation is atomic
 * against concurrent callers. Set adds or replaces the entry for a UID and rejects null profiles.
 * SnapshotCopy returns a new dictionary, which fits Build's uidProfiles parameter, while other
 * threads keep writing.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>详情页独立缓存 · 按经理 #mgrUID 聚合的 fund scope 画像 · 供候选 chip 展示 · 不跨 fund 误用。</summary>
public sealed class FundDetailMgrUidProfilesCacheState
{
    private readonly Dictionary<int, FundManagerUidProfileSnapshot> _profiles = [];
    private readonly object _gate = new();

    public int Count
    {
        get
        {
            lock (_gate)
            {
                return _profiles.Count;
            }
        }
    }

    public bool Contains(int mgrUid)
    {
        lock (_gate)
        {
            return _profiles.ContainsKey(mgrUid);
        }
    }

    public void Set(int mgrUid, FundManagerUidProfileSnapshot profile)
    {
        ArgumentNullException.ThrowIfNull(profile);
        lock (_gate)
        {
            _profiles[mgrUid] = profile;
        }
    }

    public Dictionary<int, FundManagerUidProfileSnapshot> SnapshotCopy()
    {
        lock (_gate)
        {
            // The copy is shallow: the dictionary is new, but the profile objects are shared with
            // the cache.
            return new Dictionary<int, FundManagerUidProfileSnapshot>(_profiles);
        }
    }

    public void Clear()
    {
        lock (_gate)
        {
            _profiles.Clear();
        }
    }
}
