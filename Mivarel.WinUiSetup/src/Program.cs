/*
 * Entry point that parses the command line and takes one of four paths: smoke self-check, UI
 * preview, uninstall wizard or install wizard. The OS gate runs first for every path except
 * preview and uninstall. Smoke then returns its runner's code without taking the mutex. Preview
 * runs after WinForms initialization. Uninstall and install both hold a named per-session mutex
 * for their whole run. Exit codes are 2 for conflicting flags, 8 for an unsupported OS and 9 for a
 * second instance; otherwise the chosen runner's code is returned.
 */
namespace Mivarel.WinUiSetup;

/// <summary>
/// 程序入口。分支：
/// <list type="bullet">
/// <item><c>--smoke</c>：控制台静默自检（CI 用），先经 <see cref="OsSupportGate"/> 门禁；</item>
/// <item>默认：先用 <see cref="OsSupportGate"/> 拦截不受支持的 Windows 版本并直接给出说明，之后全局互斥启动安装向导；</item>
/// <item><c>--uninstall</c>：卸载向导，不经系统版本门禁。</item>
/// </list>
/// <c>--ui-preview</c>（非交互截图，见 <see cref="UiPreviewRunner"/>）不经系统版本门禁，也不占用互斥量。
/// </summary>
internal static class Program
{
    /// <summary>
    /// The "Local\" prefix scopes the mutex to the current session, so instances in other sessions
    /// do not block each other.
    /// </summary>
    private const string SetupMutexName = "Local\\Zendavik.Mivarel.WinUiSetup";

    [STAThread]
    private static int Main(string[] args)
    {
        var cli = SetupCli.Parse(args);
        // The two flags together are refused before the OS gate runs.
        if (cli.Smoke && !string.IsNullOrWhiteSpace(cli.UiPreviewPath))
        {
            Console.Error.WriteLine("--smoke 与 --ui-preview 不能同时使用。");
            return 2;
        }

        if (string.IsNullOrWhiteSpace(cli.UiPreviewPath) && !cli.Uninstall &&
            !OsSupportGate.TryCheck(out var gateBlocker))
        {
            if (cli.Smoke)
            {
                Console.Error.WriteLine("SMOKE_FAIL os: " + gateBlocker.Replace("\r\n", " | "));
            }
            else
            {
                // Initialize is called here so the warning box gets the application's visual
                // settings, because the main initialization below is never reached on this path.
                ApplicationConfiguration.Initialize();
                MessageBox.Show(
                    gateBlocker,
                    "无法安装基金大师",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            return 8; // 操作系统不受支持
        }

        if (cli.Smoke)
        {
            return SetupSmokeRunner.Run(cli);
        }

        ApplicationConfiguration.Initialize();
        if (!string.IsNullOrWhiteSpace(cli.UiPreviewPath))
        {
            return UiPreviewRunner.Run(cli.UiPreviewPath!);
        }

        // The using statement keeps the mutex held until Main returns, which covers the whole
        // wizard run.
        using var mutex = TryAcquireSetupMutex(out var alreadyRunning);
        if (alreadyRunning)
        {
            MessageBox.Show("安装程序已在运行，请勿重复打开。", "基金大师", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return 9;
        }

        if (cli.Uninstall)
        {
            return RunUninstallUi();
        }

        System.Windows.Forms.Application.Run(new UI.SetupWizardForm(cli));
        return 0;
    }

    private static Mutex? TryAcquireSetupMutex(out bool alreadyRunning)
    {
        alreadyRunning = false;
        // Ownership is granted only when the mutex is newly created; if the name already exists,
        // createdNew is false and this handle is released.
        var m = new Mutex(true, SetupMutexName, out var createdNew);
        if (createdNew)
        {
            return m;
        }
        m.Dispose();
        alreadyRunning = true;
        return null;
    }

    private static int RunUninstallUi()
    {
        // The registered location found here is passed to both the confirmation text and
        // Uninstall.
        var registered = ShortcutAndUninstall.TryGetRegisteredInstallLocation();
        if (MessageBox.Show(
            UninstallConfirmCopy.BuildPrimaryConfirmMessage(registered),
            "卸载基金大师",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question) != DialogResult.Yes)
        {
            return 0;
        }

        var removeData = false;
        var removeAccount = false;
        // Yes removes both the data and the account folders. No, the default button, keeps both.
        // Cancel stops without uninstalling anything.
        var detail = MessageBox.Show(
            UninstallConfirmCopy.BuildAdvancedOptionsMessage(SetupPaths.DefaultDataRoot, SetupPaths.DefaultAccountRoot, SetupPaths.LocalMivarel88Root),
            "卸载选项",
            MessageBoxButtons.YesNoCancel,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);
        if (detail == DialogResult.Cancel)
        {
            return 0;
        }
        if (detail == DialogResult.Yes)
        {
            removeData = true;
            removeAccount = true;
        }

        try
        {
            ShortcutAndUninstall.Uninstall(registered, removeData, removeAccount);
            // The completion text depends only on the two flags, not on what Uninstall actually
            // removed.
            MessageBox.Show(
                (removeData && removeAccount)
                    ? "卸载完成，程序与本机应用数据均已删除（logs 已保留便于排障）。"
                    : "卸载完成，程序已卸载；本机行情数据与账户数据已保留。",
                "卸载基金大师",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            return 0;
        }
        catch (Exception ex)
        {
            // Any exception from Uninstall is shown with its message, and the exit code becomes 1.
            MessageBox.Show($"卸载失败：\r\n{ex.Message}", "卸载基金大师", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 1;
        }
    }
}
