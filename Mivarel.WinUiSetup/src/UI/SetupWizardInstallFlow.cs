using System.Diagnostics;
using System.Windows.Forms;

namespace Mivarel.WinUiSetup.UI;

/// <summary>
/// 向导的安装流程：路径校验 → 运行中拦截 → 磁盘门槛 → 定位/下载整包 → 安装事务 → 快捷方式与卸载登记 → 基础数据 → 完成页。
/// 自动安装（--install-dir）时不弹框，按 --launch 拉起主程序后关闭向导。
/// </summary>
internal sealed class SetupWizardInstallFlow
{
    private readonly ISetupWizardInstallHost _host;

    public SetupWizardInstallFlow(ISetupWizardInstallHost host)
    {
        _host = host;
    }

    public async Task RunInstallAsync()
    {
        var cli = _host.Cli;
        if (!ExistingInstallGate.TryValidateTargetPath(_host.InstallPathText, out var reason))
        {
            Fail(reason, null);
            return;
        }

        var installDir = Path.GetFullPath(_host.InstallPathText.Trim());
        if (RunningAppGate.IsFundMasterRunning(installDir, out var runningPath))
        {
            Fail(RunningAppGate.BuildCloseAppFirstMessage(runningPath), null);
            return;
        }

        var dataRoot = SetupPaths.DefaultDataRoot;
        if (!cli.ForceSlim)
        {
            var disk = DiskSpaceGate.EnsureEnoughSpace(installDir, dataRoot);
            if (!disk.Ok)
            {
                Fail(disk.Message, null);
                return;
            }
        }

        var cts = _host.BeginWork();
        _host.EnterProgressPhase("正在下载程序包");
        try
        {
            // Progress bands: download 0–60, program files 60–85, base data 85–100.
            var located = await ProgramPackageCdnLocator.LocateOrDownloadAsync(
                progress: Band(0, 60), cancellationToken: cts.Token);

            _host.SetInstallStage("正在安装程序");
            var zipPath = located.ZipPath;
            var extractProgress = Band(60, 85, 100d); // the transaction reports 0–100
            var resume = File.Exists(ProgramInstallJournal.GetPath(installDir));
            var ext = await Task.Run(() => resume
                ? ProgramPackageExtractor.ResumeExtractTo(zipPath, installDir, cts.Token, extractProgress)
                : ProgramPackageExtractor.ExtractTo(zipPath, installDir, cts.Token, extractProgress));
            SetupLog.Info($"程序已安装：version={ext.Version} files={ext.FileCount} dir={installDir} resume={resume}");

            // Same rule as the smoke run: the uninstall entry goes with the shortcuts.
            if (_host.DesktopShortcut || _host.StartMenuShortcut)
            {
                try
                {
                    ShortcutAndUninstall.CreateShortcuts(installDir, _host.DesktopShortcut, _host.StartMenuShortcut);
                    ShortcutAndUninstall.RegisterUninstall(installDir, ext.Version);
                }
                catch (Exception ex)
                {
                    SetupLog.Warn("创建快捷方式/卸载登记失败", ex);
                }
            }

            _host.SetInstallStage("正在准备数据");
            var slim = await new SlimBootInstaller(dataRoot).InstallAsync(
                SlimBootInstaller.ResolveBootstrapLatestUrl(), forceReinstall: false, Band(85, 100), cts.Token);
            SetupLog.Info($"基础数据：success={slim.Success} skipped={slim.Skipped} ver={slim.ActiveVersion} msg={slim.Message}");
            cts.Token.ThrowIfCancellationRequested();

            _host.InstalledDir = installDir;
            _host.SlimBootReady = slim.Success && SlimBootInstaller.HasUsableLocalData(dataRoot);
            _host.SetProgress(100);
            _host.EnterDonePhase();
        }
        catch (OperationCanceledException)
        {
            SetupLog.Info("用户取消安装。");
            if (_host.IsProgressPhase)
            {
                _host.EnterPathPhase();
            }

            if (cli.AutoInstall)
            {
                _host.CloseWizard();
            }

            return;
        }
        catch (Exception ex)
        {
            _host.EnterPathPhase();
            Fail("安装失败：\r\n" + ex.Message + "\r\n\r\n日志：" + SetupLog.LogFilePath, ex);
            return;
        }
        finally
        {
            _host.EndWork();
        }

        if (cli.AutoInstall)
        {
            if (cli.Launch)
            {
                TryLaunch(installDir);
            }

            _host.CloseWizard();
        }
    }

    /// <summary>
    /// 升级跳板安装成功后：installed.json 的版本与 --version 一致、且无未完成事务时，撤销回滚锚点
    /// （install-failed.json 与 app.prev 备份）；版本不符则不动（防误撤）。
    /// </summary>
    public async Task RunPostInstallAsync()
    {
        var cli = _host.Cli;
        var installDir = Path.GetFullPath(cli.InstallDir!);
        await Task.Run(() =>
        {
            try
            {
                if (!InstalledPackageMeta.TryReadVersion(installDir, out var installed)
                    || (cli.Version is not null && !string.Equals(installed, cli.Version, StringComparison.OrdinalIgnoreCase)))
                {
                    SetupLog.Warn($"post-install 版本不符，不撤销。installed={installed} expected={cli.Version} dir={installDir}");
                    return;
                }

                if (ProgramInstallJournal.BlocksLaunch(installDir, out var reason))
                {
                    SetupLog.Warn("post-install 跳过：" + reason);
                    return;
                }

                if (ProgramInstallFailureMarker.Exists(installDir))
                {
                    ProgramInstallFailureMarker.Clear(installDir);
                }

                var prev = Path.Combine(installDir, ProgramPackageExtractor.AppPrevFolderName);
                if (Directory.Exists(prev))
                {
                    InstallPathSecurity.EnsureDeletableChild(installDir, prev);
                    Directory.Delete(prev, recursive: true);
                }

                SetupLog.Info($"post-install 完成：version={installed} dir={installDir}");
            }
            catch (Exception ex)
            {
                SetupLog.Error("post-install 失败。dir=" + installDir, ex);
            }
        });

        if (cli.Launch)
        {
            TryLaunch(installDir);
        }

        _host.CloseWizard();
    }

    /// <summary>完成页「重试」：重新准备基础数据，按结果刷新完成页。</summary>
    public async Task RetrySlimBootAsync()
    {
        _host.SetFooterBusy(true);
        try
        {
            var dataRoot = SetupPaths.DefaultDataRoot;
            var slim = await new SlimBootInstaller(dataRoot).InstallAsync(SlimBootInstaller.ResolveBootstrapLatestUrl(), forceReinstall: false);
            _host.SlimBootReady = slim.Success && SlimBootInstaller.HasUsableLocalData(dataRoot);
            if (!_host.SlimBootReady)
            {
                MessageBox.Show(_host.DialogOwner, "基础数据仍未准备成功：\r\n" + slim.Message, _host.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        finally
        {
            _host.SetFooterBusy(false);
        }

        _host.EnterDonePhase();
    }

    /// <summary>启动安装目录下的 mivarel.exe；有未完成安装事务时拒绝。</summary>
    public static bool TryLaunch(string installDir)
    {
        try
        {
            if (ProgramInstallJournal.BlocksLaunch(installDir, out var reason))
            {
                SetupLog.Warn("拒绝启动基金大师：" + reason);
                return false;
            }

            var dir = Path.GetFullPath(installDir);
            var exe = Path.Combine(dir, "mivarel.exe");
            if (!File.Exists(exe))
            {
                SetupLog.Warn("未找到 mivarel.exe，无法启动。path=" + exe);
                return false;
            }

            Process.Start(new ProcessStartInfo(exe) { WorkingDirectory = dir, UseShellExecute = true })?.Dispose();
            SetupLog.Info("已启动基金大师：" + exe);
            return true;
        }
        catch (Exception ex)
        {
            SetupLog.Error("启动基金大师失败", ex);
            return false;
        }
    }

    /// <summary>进度只增不减：把 0–full 映射到 [from, to]。</summary>
    private IProgress<double> Band(int from, int to, double full = 1d) =>
        new Progress<double>(p => _host.SetProgress(Math.Max(_host.ProgressBarValue, from + (int)Math.Round((to - from) * Math.Min(1d, Math.Max(0d, p / full))))));

    /// <summary>自动安装不弹框（只记日志并关闭向导）；向导模式给出提示框。</summary>
    private void Fail(string message, Exception? ex)
    {
        if (ex is null)
            SetupLog.Warn(message);
        else
            SetupLog.Error(message, ex);

        if (_host.Cli.AutoInstall)
        {
            Console.Error.WriteLine("SETUP_FAIL " + message.Replace("\r\n", " | "));
            _host.CloseWizard();
            return;
        }

        MessageBox.Show(_host.DialogOwner, message, _host.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
}
