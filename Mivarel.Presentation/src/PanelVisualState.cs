/*
 * Immutable panel display result: phase, optional message and action texts, and skeleton flag.
 */
namespace Mivarel.Presentation;

public readonly record struct PanelVisualState(
    PanelVisualPhase Phase,
    string? Message,
    string? ActionText,
    bool ShowSkeleton);
