using System.Windows.Forms;

namespace Mivarel.WinUiSetup.UI;

/// <summary>安装流程（<see cref="SetupWizardInstallFlow"/>）所见的向导窗口。</summary>
internal interface ISetupWizardInstallHost
{
    IWin32Window DialogOwner { get; }

    string DialogTitle { get; }

    SetupCli Cli { get; }

    string InstallPathText { get; set; }

    bool DesktopShortcut { get; set; }

    bool StartMenuShortcut { get; set; }

    string? InstalledDir { get; set; }

    /// <summary>须在 <see cref="EnterDonePhase"/> 之前设置。</summary>
    bool SlimBootReady { get; set; }

    int ProgressBarValue { get; }

    bool IsProgressPhase { get; }

    CancellationTokenSource BeginWork();

    void EndWork();

    void EnterPathPhase();

    void EnterProgressPhase(string stageTitle);

    void EnterDonePhase();

    void SetProgress(int value);

    void SetInstallStage(string title);

    void CloseWizard();

    void SetFooterBusy(bool busy);
}
