namespace Mivarel.Presentation;

/// <summary>启动 detail 暖集是否允许覆盖 HotBoardSnapshotCache（精华vol：json-first 优先，binary 仅兜底）。</summary>
public static class WarmHotBoardCaptureGatePresenter
{
    public static bool ShouldCapture(bool cacheHasSource, bool incomingIsBinaryPackage, bool cacheIsBinarySource)
    {
        // An empty cache always accepts the incoming capture.
        if (!cacheHasSource)
            return true;
        // With a source already cached, only a non-binary capture over a binary source overwrites
        // it.
        return !incomingIsBinaryPackage && cacheIsBinarySource;
    }
}
