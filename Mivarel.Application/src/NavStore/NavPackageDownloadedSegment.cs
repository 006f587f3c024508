namespace Mivarel.Application.NavStore;

/// <summary>已下载交付段。</summary>
public sealed record NavPackageDownloadedSegment(string Name, string LocalPath, long Size);
