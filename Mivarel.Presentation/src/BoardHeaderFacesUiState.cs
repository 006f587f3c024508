/*
 * Tracks the header's applied face kind together with three first-frame layout probe flags. The
 * Mark and Arm methods only set flags to true, so the only way to reset them to false is Clear,
 * which also restores the None kind.
 */
namespace Mivarel.Presentation;

/// <summary>表头双时间面首帧布局探针状态。</summary>
public sealed class BoardHeaderFacesUiState
{
    public BoardHeaderFaceKind AppliedKind { get; set; }
    public bool FacesWired { get; set; }
    public bool WidthProbeArmed { get; set; }
    public bool WidthProbeSet { get; set; }

    public void MarkFacesWired() => FacesWired = true;

    public void ArmWidthProbe() => WidthProbeArmed = true;

    public void MarkWidthProbeSet() => WidthProbeSet = true;

    public void Clear()
    {
        AppliedKind = BoardHeaderFaceKind.None;
        FacesWired = false;
        WidthProbeArmed = false;
        WidthProbeSet = false;
    }
}
