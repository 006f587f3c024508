namespace Mivarel.WinUiSetup;

/// <summary>整包安装事务的启动方式（见 <see cref="ProgramInstallTransaction.Run"/>）。</summary>
public enum ProgramInstallMode
{
    /// <summary>新事务：安装目录已有 pending-update.json 时拒绝。</summary>
    Fresh,

    /// <summary>按 pending-update.json 记录的事务续装。</summary>
    Resume,
}
