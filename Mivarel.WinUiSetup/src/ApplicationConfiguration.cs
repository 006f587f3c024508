namespace Mivarel.WinUiSetup;

/// <summary>
/// net48 版的 WinForms 启动配置（.NET 6+ 由 SDK 生成同名类）；net48 无 SetHighDpiMode，DPI 由 AutoScaleMode 处理。
/// </summary>
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
    }
}
