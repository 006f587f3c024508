namespace Mivarel.Presentation;

/// <summary>Whether Universe display materialize must rerun after Compare/metadata epoch change.</summary>
public static class BoardUniverseDisplayRematerializeGate
{
    /// <summary>
    /// An empty display is rebuilt even when it is not marked dirty.
    /// </summary>
    public static bool NeedsRematerialize(bool isDisplayDirty, int displayRowCount)
    {
        return isDisplayDirty || displayRowCount <= 0;
    }
}
