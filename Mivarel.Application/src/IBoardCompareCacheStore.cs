/*
 * Stores board-comparison payloads keyed by code in sidecars under a version root, separated by
 * surface key and active version. The try methods report a reason string. TryResolveActive finds
 * the active version and its root from a data root.
 */
namespace Mivarel.Application;

/// <summary>榜对比 sidecar 的存取抽象，便于在单测中注入假实现。</summary>
public interface IBoardCompareCacheStore
{
    bool TryLoad(
        string versionRoot,
        string surfaceKey,
        string activeVersion,
        out IReadOnlyDictionary<string, BoardCompareApplyPayload> byCode,
        out string reason);

    bool TryLoadOrAdopt(
        string versionRoot,
        string surfaceKey,
        string activeVersion,
        out IReadOnlyDictionary<string, BoardCompareApplyPayload> byCode,
        out string reason);

    void Save(string versionRoot, string surfaceKey, string activeVersion, IReadOnlyDictionary<string, BoardCompareApplyPayload> byCode);

    void DeleteSidecars(string versionRoot);

    bool TryResolveActive(
        string dataRoot,
        out string activeVersion,
        out string versionRoot);
}
