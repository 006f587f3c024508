namespace Mivarel.WinUiSetup;

/// <summary>卸载向导两步确认框的文案（与卸载完成提示保持一致）。</summary>
internal static class UninstallConfirmCopy
{
    /// <summary>第一步（是/否）：确认卸载；未登记安装位置时说明只清理快捷方式与卸载登记。</summary>
    public static string BuildPrimaryConfirmMessage(string? registeredInstallLocation)
    {
        var where = string.IsNullOrWhiteSpace(registeredInstallLocation)
            ? "未找到已登记的安装位置，将只清理快捷方式与卸载登记。"
            : "安装位置：" + registeredInstallLocation;
        return "确定要卸载基金大师吗？\r\n\r\n" + where;
    }

    /// <summary>第二步（是/否/取消，默认「否」）：是否一并删除本机应用数据。</summary>
    public static string BuildAdvancedOptionsMessage(string dataRoot, string accountRoot, string localMivarel88Root)
    {
        return "是否同时删除本机应用数据？\r\n\r\n" +
            "「是」：卸载程序，并删除 " + localMivarel88Root + " 下除 logs 外的全部内容（含行情数据与账户数据）。\r\n" +
            "「否」：只卸载程序，保留行情数据与账户数据。\r\n" +
            "「取消」：不卸载。\r\n\r\n" +
            "行情数据：" + dataRoot + "\r\n" +
            "账户数据：" + accountRoot;
    }
}
