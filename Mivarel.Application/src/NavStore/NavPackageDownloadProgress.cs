namespace Mivarel.Application.NavStore;

/// <summary>字节级下载进度快照（用于驱动 UI 进度条）。</summary>
public sealed record NavPackageDownloadProgress(
    string SegmentName,
    long BytesReceived,
    long TotalBytes);
