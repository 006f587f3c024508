namespace Mivarel.Application.NavStore;

/// <summary>增量包清单中的 segment 项。</summary>
public sealed record NavPackageSegment(
    string Name,
    string Url,
    long Size,
    string Sha256,
    long? RowCount,
    bool IsEncrypted);
