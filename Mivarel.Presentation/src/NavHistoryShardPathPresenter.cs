namespace Mivarel.Presentation;

/// <summary>
/// 历史净值分片库的文件名与绝对路径的拼接（<c>normal_{shard:00}.db</c>）。
/// 仅做字符串拼接，不读写磁盘。
/// </summary>
public static class NavHistoryShardPathPresenter
{
    /// <summary>仅 SQLite 文件名，例如 <c>normal_07.db</c>。</summary>
    public static string ResolveDbFileName(int shard) => $"normal_{shard:00}.db";

    /// <summary>在给定历史数据目录下拼接分片路径。</summary>
    public static string ResolveDbPath(string historyDirectory, int shard) =>
        Path.Combine(historyDirectory ?? string.Empty, ResolveDbFileName(shard));
}
