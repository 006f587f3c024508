/*
 * Describes how the board is invalidated: a mode plus viewport, overlay and status flags.
 */
namespace Mivarel.Presentation;

public readonly record struct NavBinHotBoardInvalidatePlan(
    NavBinHotBoardInvalidateMode Mode,
    bool BlankViewport,
    bool ShowProgressOverlay,
    bool UpdateMidStatusUpdating);
