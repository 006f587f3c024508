namespace Mivarel.Application.NavStore;

public interface INavBinPackageInstaller
{
    /// <summary>安装 data/base 包（K = file-names.bin.zst）。</summary>
    Task<NavDataPackageInstallResult> InstallBaseAsync(string packageDirectory, CancellationToken cancellationToken);

    /// <summary>安装 delta 包（K = 包内 delta/file-names.bin.zst）。</summary>
    Task<NavDataPackageInstallResult> InstallDeltaAsync(string packageDirectory, CancellationToken cancellationToken);
}
