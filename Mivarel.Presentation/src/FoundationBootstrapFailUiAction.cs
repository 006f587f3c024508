/*
 * Three actions numbered 0 to 2, with None as the default.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基础数据引导失败后的界面动作。
/// </summary>
public enum FoundationBootstrapFailUiAction
{
    None,
    ShowBlockingOverlay,
    RestoreWarmFromExisting
}
