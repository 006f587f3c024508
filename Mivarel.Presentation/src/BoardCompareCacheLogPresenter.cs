/*
 * Supplies the log text for probing, hitting, missing and saving compare snapshot caches, in two
 * families. The first is the fixed constants plus the Build methods. The second is Probe,
 * MissNoActive, ProbeActive, Hit and Miss, which add stage=handoff-bg to similar shapes. Nothing
 * here holds state, and the interpolated lines use InvariantCulture so counts format the same on
 * any locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>Fund-board compare snapshot cache hydrate + persist log strings.</summary>
public static class BoardCompareCacheLogPresenter
{
    public const string MissNoActiveLog = "board-compare-cache miss reason=no-active";
    public const string SaveSkipNoActiveUniverseLog = "board-compare-cache save-skip reason=no-active universe";
    public const string SaveSkipNoActiveLog = "board-compare-cache save-skip reason=no-active";
    public const string SaveFailLog = "board-compare-cache save-fail";
    public const string StaleDeletedSidecarsLog = "board-compare-cache stale deleted=sidecars";
    public const string HandoffBindSkipForceNotifyLog =
        "board-compare-cache handoff-bind (skip force-notify)";

    public static string BuildProbeDataRootLog(string dataRoot)
        => string.Create(CultureInfo.InvariantCulture, $"board-compare-cache probe dataRoot={dataRoot}");

    public static string BuildProbeActiveLog(string activeVersion, string versionRoot)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-cache probe active={activeVersion} versionRoot={versionRoot}");

    public static string BuildSkipNoSourceLog(string surfaceKey)
        => string.Create(CultureInfo.InvariantCulture, $"board-compare-cache skip surface={surfaceKey} reason=no-source");

    /// <summary>
    /// loadReason is appended raw after a space with no key of its own, so the caller supplies its
    /// own key=value text. Hit and Miss below do the same with their reason.
    /// </summary>
    public static string BuildMissSurfaceLog(string surfaceKey, string loadReason)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-cache miss surface={surfaceKey} {loadReason}");

    /// <summary>
    /// This is the only hit line that carries sampleCode and sampleWeek; the handoff-bg Hit omits
    /// them.
    /// </summary>
    public static string BuildHitLog(
        string surfaceKey,
        int count,
        int merged,
        string sampleCode,
        string sampleWeek,
        string loadReason)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-cache hit surface={surfaceKey} count={count} merged={merged} sampleCode={sampleCode} sampleWeek={sampleWeek} {loadReason}");

    public static string BuildSaveSurfaceLog(string surface, int count)
        => string.Create(CultureInfo.InvariantCulture, $"board-compare-cache save surface={surface} count={count}");

    public static string Probe(string dataRoot)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-cache probe dataRoot={dataRoot} stage=handoff-bg");

    /// <summary>
    /// This returns MissNoActiveLog plus the stage suffix. As a method rather than a const, it
    /// cannot be used where a compile-time constant is required.
    /// </summary>
    public static string MissNoActive() => "board-compare-cache miss reason=no-active stage=handoff-bg";

    public static string ProbeActive(string activeVersion, string versionRoot)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-cache probe active={activeVersion} versionRoot={versionRoot} stage=handoff-bg");

    /// <summary>
    /// This has the same shape as BuildHitLog without the sample fields, and the stage marker sits
    /// before the raw reason.
    /// </summary>
    public static string Hit(string surface, int count, int merged, string reason)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-cache hit surface={surface} count={count} merged={merged} stage=handoff-bg {reason}");

    public static string Miss(string surface, string reason)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-compare-cache miss surface={surface} stage=handoff-bg {reason}");
}
