/*
 * Seven states numbered 0 to 6, with Blank as the default.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 点击后内容区探测到的可见状态。
/// </summary>
public enum ContentFrameVisualState
{
    Blank,
    Hidden,
    Unauthenticated,
    Skeleton,
    Content,
    Empty,
    Failed
}
