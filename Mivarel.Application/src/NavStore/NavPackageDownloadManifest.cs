namespace Mivarel.Application.NavStore;

/// <summary>包清单。</summary>
public sealed record NavPackageDownloadManifest(
    string DatasetName,
    string ToVersion,
    int SchemaVersion,
    string PackageKind,
    NavPackageSegment Bootstrap,
    IReadOnlyList<NavPackageSegment> Segments,
    string Signature);
