/*
 * Writes home snapshots to a local cache. This interface offers only the write; it has no read
 * method.
 */
using Mivarel.Application.AppNode;

namespace Mivarel.Application.Home;

/// <summary>本地首屏快照缓存。upsert by Id 单行，降级兜底。</summary>
public interface IHomeSnapshotCacheRepository
{
    Task UpsertAsync(HomeSnapshotData snapshot, CancellationToken cancellationToken);
}
