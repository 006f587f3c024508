namespace Mivarel.Application.NavStore;

/// <summary>
/// Builds the manifest of files and checks whether each is installed.
/// </summary>
public interface INavBinManifestService
{
    /// <summary>按活动版本构建清单（当前以 base 为基准；增量在后续 sync 实施里叠加）。</summary>
    Task<NavBinManifest> GetManifestForActiveVersionAsync(CancellationToken cancellationToken);

    /// <summary>逐文件判断本地 StoreRoot 是否已有指定相对路径的候选（任一扩展名匹配即视为已安装）。</summary>
    Task<NavBinFileCheck> CheckFileAsync(string relativePath, CancellationToken cancellationToken);
}
