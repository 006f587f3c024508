/*
 * Holds two resettable flags for the chrome's gating state, which Clear sets back to false
 * together.
 */
namespace Mivarel.Presentation;

/// <summary>Chrome 壳层门控可测快照。</summary>
public sealed class ChromeUiGateState
{
    public bool MainOverlayActive { get; set; }

    public bool ToolbarRaisedFromPointer { get; set; }

    public void Clear()
    {
        MainOverlayActive = false;
        ToolbarRaisedFromPointer = false;
    }
}
