using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>主窗口启动预热 listed-funds 的门控与诊断文案；无 IO / 无行情逻辑。</summary>
public static class ListedFundsPrewarmLogPresenter
{
    /// <summary>仅当目录面板已存在且至少有一条挂牌记录时绑定面板可用性。无记录时面板保持 false。</summary>
    public static bool ShouldBindPanel(bool panelExists, int itemCount) =>
        panelExists && itemCount > 0;

    /// <summary>启动预热成功一行（<c>ready</c> 仅表示已绑定 WarmListed 面板）。</summary>
    public static string BuildOkStartupLog(string isoNow, int items, bool ready, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmListed items={items} ready={ready} elapsedMs={elapsedMs}");

    /// <summary>目录请求异常：不阻断启动流程。</summary>
    public static string BuildSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture,
            $"listed-funds prewarm soft-fail {exceptionType}: {message}");
}
