/*
 * Two modes numbered 0 and 1, with BlockingProgressOverlay as the default.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基础数据引导开始时的界面方式。
/// </summary>
public enum FoundationBootstrapBeginUiMode
{
    BlockingProgressOverlay,
    QuietUpdatingStatus
}
