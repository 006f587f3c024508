/*
 * Loads and saves the HOT and WARM boards together as one pair per active version, with a reason
 * string for the result.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Application;

/// <summary>热/暖双宇宙榜缓存：按 Active 版本保存/加载整对 HOT+WARM。</summary>
public interface IBoardHotWarmPairCacheStore
{
    bool TryLoad(string activeVersion, out BoardHotWarmPair pair, out string reason);

    bool TrySave(string activeVersion, BoardHotWarmPair pair, out string reason);
}
