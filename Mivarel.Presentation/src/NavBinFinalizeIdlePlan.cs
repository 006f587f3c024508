/*
 * Flags telling the idle finalize step which follow-up actions to run.
 */
namespace Mivarel.Presentation;

public readonly record struct NavBinFinalizeIdlePlan(
    bool ConsumePending,
    bool ReloadKeypad,
    bool EvaluateDetailTrendReapply);
