/*
 * In-memory holder for one index-related funds snapshot. It is filled by Publish and read back by
 * GetSnapshot.
 */
namespace Mivarel.Application.Funds;

public interface IIndexRelatedFundsStore
{
    /// <summary>当前内存快照（可能为 null：尚未拉取或拉取失败）。</summary>
    IndexRelatedFundsSnapshot? GetSnapshot();

    /// <summary>发布新快照。</summary>
    void Publish(IndexRelatedFundsSnapshot snapshot);

    /// <summary>是否已有可用快照（用于启动时跳过首拉）。</summary>
    bool IsReady { get; }
}
