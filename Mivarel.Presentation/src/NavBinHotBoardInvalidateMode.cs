/*
 * QuietRefresh is member 0 and so the default mode.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 净值包安装后热盘面的失效方式：静默刷新或硬失效。
/// </summary>
public enum NavBinHotBoardInvalidateMode
{
    QuietRefresh,
    HardInvalidate
}
