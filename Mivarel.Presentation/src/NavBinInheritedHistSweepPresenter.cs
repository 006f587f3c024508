using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 安装成功后 inherited <c>.nav.bin</c> 巡检目标顺序（packages 优先，再 hist clean 全量）。
/// </summary>
public static class NavBinInheritedHistSweepPresenter
{
    /// <summary>
    /// The shard count here must match the package builder, or paths point at the wrong hist
    /// subfolder.
    /// </summary>
    private static readonly Fnv1aNavShardRouter DefaultShardRouter = new(64);

    /// <summary>由基金代码与 kind 构造相对路径 <c>hist/00/xxx.nav.bin</c>（与 <see cref="Fnv1aNavShardRouter"/> 一致）。</summary>
    public static string? TryBuildHistRelativePath(string? fundCode, string? kind, INavShardRouter? shardRouter = null)
    {
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return null;
        }

        var code = fundCode.Trim();
        var router = shardRouter ?? DefaultShardRouter;
        var shard = router.GetShard(code);
        // The shard number is padded to two digits, so shard 3 becomes "03".
        var shardDir = shard.ToString("00", CultureInfo.InvariantCulture);
        // Only kind "money" (trimmed, any case) maps to .money.bin; null or any other kind maps to
        // .nav.bin.
        var file = string.Equals(kind?.Trim(), "money", StringComparison.OrdinalIgnoreCase)
            ? $"{code}.money.bin"
            : $"{code}.nav.bin";
        return $"hist/{shardDir}/{file}";
    }

    /// <summary>
    /// 本次 pack 安装 manifest 列出的 <c>hist/*.nav.bin</c> / <c>hist/*.money.bin</c> 全部见于
    /// <c>hist/manifest.json</c>。增量安装可能只写入部分 shard 文件，但 manifest 仍声明整版 fund 计数，
    /// 巡检必须覆盖 manifest 里每一只 fund，而不能仅依赖 packages 清单条目数（否则未安装 shard 的
    /// inherited 会话页头无法被清掉）。
    /// </summary>
    /// <param name="packageManifestRelativePaths">本次安装声明要写入的相对路径（如 hist/03/000711.nav.bin）。用于稳定排序；真实 inherited 扫描仍会覆盖 manifest 全量。</param>
    /// <param name="histManifest"><c>hist/manifest.json</c> 快照；null 时仅包含 packages。</param>
    /// <param name="shardRouter">须与包构建 / NAVBIN VersionRoot 一致。</param>
    /// <returns>稳定排序的相对路径数组。</returns>
    public static string[] BuildOrderedSweepTargets(
        IEnumerable<string>? packageManifestRelativePaths,
        HistManifestSnapshot? histManifest,
        INavShardRouter? shardRouter = null)
    {
        // 关键词：NAVBIN 安装巡检 manifest-coverage
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (packageManifestRelativePaths is not null)
        {
            foreach (var raw in packageManifestRelativePaths)
            {
                if (string.IsNullOrWhiteSpace(raw))
                {
                    continue;
                }

                // Backslashes become '/' so a Windows-style package path and the manifest-built
                // path deduplicate into one entry.
                seen.Add(raw.Trim().Replace('\\', '/'));
            }
        }

        if (histManifest is not null)
        {
            foreach (var kv in histManifest.Funds)
            {
                // Funds without a local hash are left out of the sweep.
                if (string.IsNullOrWhiteSpace(kv.Value.LocalSha256))
                {
                    continue;
                }

                var rel = TryBuildHistRelativePath(kv.Key, kv.Value.Kind, shardRouter);
                if (!string.IsNullOrWhiteSpace(rel))
                {
                    // The set ignores case, so paths differing only in case count once.
                    seen.Add(rel);
                }
            }
        }

        if (seen.Count == 0)
        {
            return [];
        }

        var list = seen.ToArray();
        // Ordinal sort gives a stable order no matter which source added a path first.
        Array.Sort(list, StringComparer.Ordinal);
        return list;
    }
}
