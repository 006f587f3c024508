/*
 * Decides whether a moving-average cross plays a sound and which sound asset it uses.
 * NormalizeScheme turns a stored setting string into a scheme, and DisplayName and ResolveAssetUri
 * map that scheme to a label or an app-package sound URI. TryResolveAlert finds the newest cross
 * in the visible bar window and compares it with the last alerted bar index. The caller keeps that
 * index, storing nextAlertBarIndex and passing it back on the next call.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

public static class IndexMarketMa2CrossAlertPresenter
{
    public const string SoftAsset = "ms-appx:///Assets/Sounds/ma2_soft.wav";
    public const string SharpAsset = "ms-appx:///Assets/Sounds/ma2_sharp.wav";
    public const string UpAsset = "ms-appx:///Assets/Sounds/ma2_up.wav";
    public const string DownAsset = "ms-appx:///Assets/Sounds/ma2_down.wav";

    public static string DisplayName(IndexMarketMa2CrossSoundScheme scheme) =>
        scheme switch
        {
            IndexMarketMa2CrossSoundScheme.Off => "关闭",
            IndexMarketMa2CrossSoundScheme.Soft => "轻提示",
            IndexMarketMa2CrossSoundScheme.Sharp => "短促",
            IndexMarketMa2CrossSoundScheme.Dual => "金叉/死叉不同音",
            _ => "轻提示"
        };

    /// <summary>
    /// Blank text and unparseable text both give Soft. Parsing trims and ignores case, so " dual "
    /// yields Dual. Enum.TryParse also accepts numeric strings, and numbers outside the named
    /// members reach the default arms of the switches.
    /// </summary>
    public static IndexMarketMa2CrossSoundScheme NormalizeScheme(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
            return IndexMarketMa2CrossSoundScheme.Soft;
        return System.Enum.TryParse<IndexMarketMa2CrossSoundScheme>(raw.Trim(), ignoreCase: true, out var scheme)
            ? scheme
            : IndexMarketMa2CrossSoundScheme.Soft;
    }

    public static string? ResolveAssetUri(IndexMarketMa2CrossSoundScheme scheme, IndexMarketMa2CrossMarkerKind kind) =>
        scheme switch
        {
            IndexMarketMa2CrossSoundScheme.Off => null,
            IndexMarketMa2CrossSoundScheme.Soft => SoftAsset,
            IndexMarketMa2CrossSoundScheme.Sharp => SharpAsset,
            IndexMarketMa2CrossSoundScheme.Dual => kind == IndexMarketMa2CrossMarkerKind.Up ? UpAsset : DownAsset,
            _ => SoftAsset
        };

    /// <summary>新交叉 + 可见窗口内取右侧最近交叉；<paramref name="lastAlertBarIndex"/>&lt;0 时视为冷启动，只记 next 不播声。</summary>
    public static bool TryResolveAlert(
        bool enabled,
        IndexMarketMa2CrossSoundScheme scheme,
        IReadOnlyList<IndexMarketMa2CrossMarker>? markers,
        int viewportStart,
        int viewportCount,
        int lastAlertBarIndex,
        out IndexMarketMa2CrossMarker alertMarker,
        out int nextAlertBarIndex)
    {
        alertMarker = default;
        nextAlertBarIndex = lastAlertBarIndex;
        if (!enabled || markers is null || markers.Count == 0 || viewportCount <= 0)
            return false;

        // The window is half-open. With start 100 and count 50, bars 100 to 149 qualify, and the
        // highest BarIndex among them wins whatever the list order.
        var viewportEnd = viewportStart + viewportCount;
        IndexMarketMa2CrossMarker? best = null;
        for (var i = 0; i < markers.Count; i++)
        {
            var m = markers[i];
            if (m.BarIndex < viewportStart || m.BarIndex >= viewportEnd)
                continue;
            if (best is null || m.BarIndex > best.Value.BarIndex)
                best = m;
        }

        if (best is null)
            return false;

        // The cold-start branch runs before the Off check, so a baseline is recorded even while
        // sound is off, and an old cross does not sound once alerts begin.
        if (lastAlertBarIndex < 0)
        {
            nextAlertBarIndex = best.Value.BarIndex;
            return false;
        }

        if (scheme == IndexMarketMa2CrossSoundScheme.Off)
            return false;

        // Only a cross strictly to the right of the last alerted bar fires. Scrolling back to
        // older crosses, or seeing the same cross again, stays silent.
        if (best.Value.BarIndex <= lastAlertBarIndex)
            return false;

        alertMarker = best.Value;
        nextAlertBarIndex = alertMarker.BarIndex;
        return true;
    }
}
