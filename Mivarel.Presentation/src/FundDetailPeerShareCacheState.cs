/*
 * Holds share text per fund code in a dictionary guarded by a single lock, so threads reading and
 * writing concurrently see a consistent map. Codes are trimmed and matched case-insensitively.
 */
namespace Mivarel.Presentation;

/// <summary>与主 UI 并发的进程内同类面积缓存（与 <c>FundHomePage.PeerShareCacheLock</c> / <c>PeerShareTextByFundCode</c> 语义一致）。</summary>
public sealed class FundDetailPeerShareCacheState
{
    public int Count
    {
        get
        {
            lock (_gate)
            {
                return _shares.Count;
            }
        }
    }

    private readonly Dictionary<string, string> _shares = new(StringComparer.OrdinalIgnoreCase);
    private readonly object _gate = new();

    public bool Contains(string fundCode)
    {
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return false;
        }

        lock (_gate)
        {
            return _shares.ContainsKey(fundCode.Trim());
        }
    }

    public void Set(string fundCode, string? shareText)
    {
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return;
        }

        lock (_gate)
        {
            // Null text is stored as an empty string, so the code still counts for Contains and
            // Count but is skipped later by CopyNonEmptyTo.
            _shares[fundCode.Trim()] = shareText ?? string.Empty;
        }
    }

    public Dictionary<string, string> SnapshotCopy()
    {
        lock (_gate)
        {
            // Returns a separate dictionary, so callers can iterate without holding the lock.
            return new Dictionary<string, string>(_shares, StringComparer.OrdinalIgnoreCase);
        }
    }

    public void CopyNonEmptyTo(IDictionary<string, string> map)
    {
        ArgumentNullException.ThrowIfNull(map);
        lock (_gate)
        {
            // Existing keys in map are overwritten, and entries whose value is blank leave map
            // untouched.
            foreach (var pair in _shares)
            {
                if (!string.IsNullOrWhiteSpace(pair.Value))
                {
                    map[pair.Key] = pair.Value;
                }
            }
        }
    }

    public void Clear()
    {
        lock (_gate)
        {
            _shares.Clear();
        }
    }
}
