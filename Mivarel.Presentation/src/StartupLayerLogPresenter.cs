/*
 * Builds the startup layer host's diagnostic log lines as strings and leaves the writing to the
 * caller. The soft-fail builders share one prefix, "{action} soft-fail", and differ only in the
 * optional key=value scope token (batch, panel, scope, stage, unit, child, phase) and in whether
 * ": {message}" follows the type. Most timed trace lines start with "[{now:O}]" and a bracketed
 * channel tag such as [StartupTrace], [relogin-geom], [handoff-trace], [finish-summary] or
 * [maximize-trace]. Nothing is cached or shared between calls, so the methods can be called in any
 * order and from any thread.
 */
using System;
using System.Globalization;

namespace Mivarel.Presentation
{
    // Composes the diagnostic log strings used by the startup layer host:
    // the soft-fail lines written from its safe-degradation catch blocks and
    // the startup/relogin timing and geometry trace lines. The soft-fail
    // format is "{Action} soft-fail {Type}: {Message}". All methods are pure
    // and use the invariant culture.
    public static class StartupLayerLogPresenter
    {
        // Formats the soft-fail log line emitted when an inline try/catch
        // falls back from an optional step. Pure - no side effects.
        public static string BuildSoftFailLog(string action, string exceptionType, string message)
        {
            // string.Create with a provider formats each interpolation hole through that provider,
            // so numeric and date holes come out the same on every machine. String holes are
            // copied as given, and a null message leaves the text after ": " empty. For example,
            // action "restore", type "IOException" and a null message give "restore soft-fail
            // IOException: ".
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail {exceptionType}: {message}");
        }

        // Type-only variant: used where only the exception type is logged.
        public static string BuildSoftFailTypeOnlyLog(string action, string exceptionType)
        {
            // Same prefix as BuildSoftFailLog but ends right after the type, with no trailing
            // colon, so a line can be told apart from the message form by the missing ": ".
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail {exceptionType}");
        }

        // Batch variants (batch index is included in the line).
        public static string BuildSoftFailBatchTypeOnlyLog(string action, int batch, string exceptionType)
        {
            // The batch token comes before the type. Batch 3 for action "realize" with type
            // "TimeoutException" gives "realize soft-fail batch=3 TimeoutException". Negative
            // indices are written with a leading minus sign and are not checked.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail batch={batch} {exceptionType}");
        }

        /// <summary>
        /// Message form of the batch variant; the batch token stays before the type, so both batch
        /// lines share the same parse order.
        /// </summary>
        public static string BuildSoftFailBatchLog(string action, int batch, string exceptionType, string message)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail batch={batch} {exceptionType}: {message}");
        }

        // Panel-scoped variants for the deferred-overlay per-panel catches.
        public static string BuildSoftFailPanelScopeLog(string action, string panel, string scope, string exceptionType, string message)
        {
            // Panel comes before scope, and both are raw strings. A panel or scope value that
            // contains spaces makes the key=value tokens ambiguous to split, because nothing here
            // quotes or escapes them.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail panel={panel} scope={scope} {exceptionType}: {message}");
        }

        /// <summary>
        /// Same as the panel-scope form with the scope token dropped. Lines from both methods still
        /// begin "{action} soft-fail panel=".
        /// </summary>
        public static string BuildSoftFailPanelLog(string action, string panel, string exceptionType, string message)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail panel={panel} {exceptionType}: {message}");
        }

        // Stage-scoped variant for the deferred-overlay per-stage catches.
        public static string BuildSoftFailStageLog(string action, int stage, string exceptionType, string message)
        {
            // The stage is an int, unlike the string-keyed unit, child and phase variants, so it
            // is rendered as an invariant-culture integer.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail stage={stage} {exceptionType}: {message}");
        }

        // Unit-scoped variant for the staged-materialize per-unit catches.
        public static string BuildSoftFailUnitLog(string action, string unit, string exceptionType, string message)
        {
            // The unit token is the string passed in, with no quoting or escaping.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail unit={unit} {exceptionType}: {message}");
        }

        // Child-scoped variant for the skip-overlay per-child materialize
        // catch.
        public static string BuildSoftFailChildLog(string action, string child, string exceptionType, string message)
        {
            // The child value appears as given, so an empty child name yields "child= " followed
            // by the type.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail child={child} {exceptionType}: {message}");
        }

        // Phase-scoped variant for the main content realize phase catches.
        public static string BuildSoftFailPhaseLog(string action, string phase, string exceptionType, string message)
        {
            // The phase is free text, placed between "soft-fail" and the exception type like the
            // other scope tokens.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"{action} soft-fail phase={phase} {exceptionType}: {message}");
        }

        // Staged-realize diagnostics and missing-element markers.
        public static string BuildStagedRealizeUnavailableLog(int units)
        {
            // No timestamp prefix. The units count is the only value filled in; the fallback
            // wording is fixed text, and this method does not perform or check that fallback.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"staged realize unavailable units={units}; fall back to single UpdateLayout");
        }

        /// <summary>
        /// Single-quoted name with no timestamp. A null overlayName renders as "''".
        /// </summary>
        public static string BuildSkipOverlayOverlayNotFoundLog(string overlayName)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"skip-overlay: '{overlayName}' not found; no panels to defer");
        }

        /// <summary>
        /// Both names are quoted. The host name comes first, then the overlay it was searched in.
        /// </summary>
        public static string BuildSkipOverlayHostNotFoundLog(string hostName, string overlayName)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"skip-overlay: '{hostName}' not found in '{overlayName}'; falling back to overlay direct children");
        }

        /// <summary>
        /// The "recorded -1" wording is fixed text in the line; this method stores nothing, and the
        /// caller decides what value is actually recorded.
        /// </summary>
        public static string BuildBoardChildMeasureNotFoundLog(string name, string label)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"board child measure: '{name}' ({label}) not found; recorded -1");
        }

        // Reveal-guard / startup watchdog log line.
        public static string BuildRevealGuardFiredLog(DateTimeOffset now)
        {
            // The "O" round-trip format writes the full date, time, fraction and offset of
            // whatever DateTimeOffset is passed, so the timestamp keeps the caller's offset. The
            // 1200ms in the text is a literal, not a parameter, so it does not follow any change
            // to the guard's real delay.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] startup reveal guard fired (card layout not observed within 1200ms; forcing reveal)");
        }

        // Virtual screen metrics unavailable log line.
        public static string BuildVirtualScreenMetricsUnavailableLog(int virtualWidth)
        {
            // The value passed is shown as cx=…; a width of 0 gives "cx=0".
            return string.Create(
                CultureInfo.InvariantCulture,
                $"virtual screen metrics unavailable (cx={virtualWidth}); using work-area park X");
        }

        // Early-exit diagnostic lines for the skip-overlay restore and
        // main content realize flows (UTC "O" timestamps).
        public static string BuildSkipOverlayRestoreAbandonedLog(DateTimeOffset now, long generation, long curGen, bool collapsed)
        {
            // The gen and curGen values are written as raw longs side by side for comparison. The
            // bool is rendered with bool.ToString, giving "True" or "False" and not 1 or 0.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] skip-overlay restore abandoned gen={generation} curGen={curGen} collapsed={collapsed}");
        }

        /// <summary>
        /// The batch index and its name are joined with no space, as batch=2(Overlay). A null name
        /// gives "batch=2()".
        /// </summary>
        public static string BuildMainContentRealizeBatchAbandonedLog(DateTimeOffset now, int batchIndex, string batchName, long generation, long curGen, bool collapsed)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] main content realize batch abandoned batch={batchIndex}({batchName}) gen={generation} curGen={curGen} collapsed={collapsed}");
        }

        // Diagnostic line after the deferred overlay layout/measure loop.
        public static string BuildDeferredOverlayPanelsRealizedLog(DateTimeOffset now, int count, long overlayMs, int overlayPanels, int panelScoped)
        {
            // Note that the key for overlayPanels is shortened to "opanels" in the output.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] deferred overlay panels realized count={count} overlayMs={overlayMs} opanels={overlayPanels} panelScoped={panelScoped}");
        }

        // Diagnostic line when the deferred overlay realize is abandoned
        // because its generation is stale.
        public static string BuildDeferredOverlayRealizeAbandonedLog(DateTimeOffset now, long generation, long curGen, bool collapsed)
        {
            // Uses the same gen, curGen and collapsed layout as the skip-overlay and batch abandon
            // lines, so all three can be matched with one pattern once the message text is
            // stripped.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] deferred overlay realize abandoned gen={generation} curGen={curGen} collapsed={collapsed}");
        }

        // Per deferred-overlay-panel trace line.
        public static string BuildDeferredOverlayPanelLog(
            DateTimeOffset now,
            int index,
            int pendingCount,
            string panelName,
            string layoutScope,
            long layoutMs)
        {
            // Index and pending count are written as "i={index}/{pendingCount}" with no base
            // adjustment. Whether index 0 or 1 marks the first panel depends on the caller.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] deferred overlay panel i={index}/{pendingCount} panel={panelName} scope={layoutScope} layoutMs={layoutMs}");
        }

        // Diagnostic line after a stage abandons its batch build because its
        // restore generation is stale.
        public static string BuildMainContentRealizeStageAbandonedLog(
            DateTimeOffset now,
            int batchIndex,
            int stage,
            long generation,
            long curGen,
            bool collapsed)
        {
            // Unlike the batch-abandoned line, there is no batch name here, only the numeric batch
            // and stage.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] main content realize stage abandoned batch={batchIndex} stage={stage} gen={generation} curGen={curGen} collapsed={collapsed}");
        }

        // Diagnostic line after the main-content restore+measure loop completes
        // for a generation. Optional fields are appended verbatim via
        // extraFields.
        public static string BuildMainContentRestoredLaidOutLog(
            DateTimeOffset now,
            int count,
            long syncMs,
            long deferredMs,
            int batches,
            string batchMsCsv,
            string childMsCsv,
            long childTotalMs,
            string extraFields)
        {
            // Both CSV arguments are placed inside square brackets as given, so they should
            // already be joined. extraFields is appended right after childTotalMs with no
            // separator: " x=1" gives "childTotalMs=42 x=1", and an empty string ends the line at
            // the total.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] main content restored+laid out count={count} ms={syncMs} deferredMs={deferredMs} batches={batches} batchMs=[{batchMsCsv}] childMs=[{childMsCsv}] childTotalMs={childTotalMs}{extraFields}");
        }

        // Launch / relogin lifecycle milestone lines; each method produces
        // exactly one complete trace line (timestamp + message).
        public static string BuildStartupLayerMountedLog(DateTimeOffset now)
        {
            // The window and card dimensions are fixed text; the only value filled in is the
            // timestamp.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] startup layer mounted (single window, 460x520 card).");
        }

        /// <summary>
        /// Park and reveal coordinates are ints and may be negative on multi-monitor layouts.
        /// Invariant formatting writes "(-1920,0)" with a plain minus sign.
        /// </summary>
        public static string BuildStartupWindowParkedOffscreenLog(DateTimeOffset now, int parkX, int parkY, int revealX, int revealY)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] startup window parked offscreen at ({parkX},{parkY}); reveal-target=({revealX},{revealY})");
        }

        /// <summary>
        /// cardAtReveal is free text appended last, after the reveal coordinates.
        /// </summary>
        public static string BuildStartupWindowRevealedLog(DateTimeOffset now, int revealX, int revealY, string cardAtReveal)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] startup window revealed at ({revealX},{revealY}); cardAtReveal={cardAtReveal}");
        }

        /// <summary>
        /// Fixed message whose only variable part is the timestamp. The size in the text is
        /// literal.
        /// </summary>
        public static string BuildReloginLayerShownLog(DateTimeOffset now)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] relogin layer shown (single window, centered 460x520 card, window size unchanged).");
        }

        // Geometry correction diagnostics ("F2" for the scale).
        public static string BuildStartupClientSizeCorrectedLog(
            DateTimeOffset now,
            int actualPhysicalWidth,
            int actualPhysicalHeight,
            int targetPhysicalWidth,
            int targetPhysicalHeight,
            double scale)
        {
            // Physical sizes are ints, while scale uses "F2", so 1.5 becomes "1.50" and 1.256
            // becomes "1.26".
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] startup window size corrected: actual={actualPhysicalWidth}x{actualPhysicalHeight}px -> target={targetPhysicalWidth}x{targetPhysicalHeight}px; scale={scale:F2}");
        }

        // Relogin-geometry lifecycle line. The caller captures the scalar
        // geometry values and passes them here.
        public static string BuildReloginGeomLog(
            DateTimeOffset now,
            string stage,
            double winW,
            double winH,
            double winX,
            double winY,
            string presenterState,
            double hostW,
            double hostH,
            string frameInfo)
        {
            // The window values are unformatted doubles, written in the invariant shortest
            // round-trip form such as 1279.6. The host values use "F0", so the same 1279.6 becomes
            // 1280. frameInfo follows a space with no key, so the caller supplies its own labels.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [relogin-geom] stage={stage} win={winW}x{winH} at {winX},{winY} presenter={presenterState} host={hostW:F0}x{hostH:F0} {frameInfo}");
        }

        // Handoff trace lines.
        public static string BuildHandoffCardClearedCommittedAtLog(DateTimeOffset now, double hostW, double hostH)
        {
            // Host size is rounded to whole units with "F0", for example 1919.7 x 1040.2 becomes
            // 1920x1040.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [handoff-trace] cardClearedCommittedAt={hostW:F0}x{hostH:F0}");
        }

        public static string BuildHandoffCommitWaitLog(
            DateTimeOffset now,
            bool ok,
            string phase,
            long elapsedMs)
        {
            // The bool is mapped by the ternary to "ok" or "timeout" and not to True or False, so
            // this line reads differently from the collapsed flags elsewhere.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [handoff-trace] commitWait={(ok ? "ok" : "timeout")} phase={phase} elapsedMs={elapsedMs}");
        }

        // Finish-timing diagnostic line: host/target dimensions passed in as
        // scalars.
        public static string BuildFinishSummaryLog(
            DateTimeOffset now,
            long lagMs,
            int reached,
            double hostW,
            double hostH,
            double targetW,
            double targetH)
        {
            // Host and target both use "F0", so sizes that differ by less than half a unit can
            // print the same. reached is written as a plain int.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [finish-summary] lagMs={lagMs} reached={reached} host={hostW:F0}x{hostH:F0} target={targetW:F0}x{targetH:F0}");
        }

        // bgBlack trace lines: black fill on, then off.
        public static string BuildHandoffBgBlackOnLog(DateTimeOffset now)
        {
            // Pairs with BuildHandoffBgBlackOffRestoredLog below; the flag values 1 and 0 are
            // literal text.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [handoff-trace] bgBlack=1");
        }

        /// <summary>
        /// The restored=1 token is fixed text and does not reflect any check made here.
        /// </summary>
        public static string BuildHandoffBgBlackOffRestoredLog(DateTimeOffset now)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [handoff-trace] bgBlack=0 restored=1");
        }

        // Maximize-tick diagnostic line (maximize-trace tick=N win/host/hostStable).
        public static string BuildMaximizeTickLog(
            DateTimeOffset now,
            int tick,
            double winW,
            double winH,
            double hostW,
            double hostH,
            int hostStableHits)
        {
            // Like the relogin geometry line, win is unformatted while host uses "F0". hostStable
            // is the raw count of hits passed in.
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [maximize-trace] tick={tick} win={winW}x{winH} host={hostW:F0}x{hostH:F0} hostStable={hostStableHits}");
        }

        /// <summary>
        /// Fixed milestone text stamped with the caller's timestamp.
        /// </summary>
        public static string BuildLaunchHandoffAppliedLog(DateTimeOffset now)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] launch handoff applied to main window.");
        }

        /// <summary>
        /// Fixed text with no timing field; the millisecond variant below carries maximizeCallMs.
        /// </summary>
        public static string BuildStartupLayerHiddenAlreadyMaximizedLog(DateTimeOffset now)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] startup layer hidden; window already maximized, no resize.");
        }

        /// <summary>
        /// maximizeCallMs is written as a plain long, and the method does not check its sign or
        /// size.
        /// </summary>
        public static string BuildStartupLayerHiddenFirstScreenVisibleLog(DateTimeOffset now, long maximizeCallMs)
        {
            return string.Create(
                CultureInfo.InvariantCulture,
                $"[{now:O}] [StartupTrace] startup layer hidden; first screen visible (maximized) maximizeCallMs={maximizeCallMs}");
        }
    }
}
