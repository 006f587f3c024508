/*
 * Builds a flat key/value diagnostic payload for peer-list jitter events and serializes it to
 * JSON. BuildRoot writes the fixed header fields, then an optional skipped marker, then copies
 * every extra entry, and last fills layout snapshot fields only under keys not yet present.
 * Because of that order, extra values replace header values on the same key and win over snapshot
 * values. ShouldAttachSnapshot tells the caller whether to pass a snapshot at all.
 */
namespace Mivarel.Presentation;

public static class PeerListJitterPayloadPresenter
{
    public readonly record struct SnapshotValues(
        double HostH,
        double HostW,
        string PeerHostVis,
        double PeerHostMinH,
        string HeaderVis,
        double ScrollHostW,
        double ScrollHostH,
        double ListH,
        double ListW,
        bool ListHNaN,
        string ListVis,
        int FullRows,
        double PeerAvail,
        int ItemCount,
        int ScrollIntoView,
        double RailOuterW,
        string RailHostVis,
        double RailOpacity,
        bool CanScroll,
        double Extent,
        double Viewport);

    public static bool ShouldAttachSnapshot(string phase, System.Collections.Generic.IReadOnlyDictionary<string, object>? extra)
    {
        if (string.Equals(phase, "height-write", System.StringComparison.Ordinal))
        {
            return false;
        }

        // The height-write phase never gets a snapshot, and size-changed gets one only when extra
        // is null or has no prevW key; every other phase does. For example, phase "size-changed"
        // with extra {prevW: 10} returns false.
        return phase != "size-changed" || extra == null || !extra.ContainsKey("prevW");
    }

    public static System.Collections.Generic.Dictionary<string, object?> BuildRoot(
        int seq,
        string phase,
        string reason,
        long tick,
        long tsMs,
        bool skipped,
        System.Collections.Generic.IReadOnlyDictionary<string, object>? extra,
        SnapshotValues? snapshot)
    {
        var root = new System.Collections.Generic.Dictionary<string, object?>
        {
            ["seq"] = seq,
            ["phase"] = phase,
            ["reason"] = reason,
            ["tick"] = tick,
            ["ts"] = tsMs,
        };
        if (skipped)
        {
            root["skipped"] = 1;
        }

        if (extra != null)
        {
            foreach (var kv in extra)
            {
                // The indexer replaces existing entries, so an extra key such as "seq" overwrites
                // the header value.
                root[kv.Key] = kv.Value;
            }
        }

        if (snapshot != null)
        {
            AttachSnapshot(root, snapshot.Value);
        }

        return root;
    }

    /// <summary>
    /// Values are typed as object, so each one is serialized by its runtime type with default
    /// options.
    /// </summary>
    public static string Serialize(System.Collections.Generic.IReadOnlyDictionary<string, object?> root) =>
        System.Text.Json.JsonSerializer.Serialize(root);

    private static void AttachSnapshot(System.Collections.Generic.Dictionary<string, object?> root, SnapshotValues s)
    {
        // Every double field passes through this helper before it is stored.
        double R(double value) => PeerListJitterMetricsPresenter.Round1(value);

        PutIfAbsent(root, "hostH", R(s.HostH));
        PutIfAbsent(root, "hostW", R(s.HostW));
        PutIfAbsent(root, "peerHostVis", s.PeerHostVis);
        PutIfAbsent(root, "peerHostMinH", R(s.PeerHostMinH));
        PutIfAbsent(root, "headerVis", s.HeaderVis);
        PutIfAbsent(root, "scrollHostW", R(s.ScrollHostW));
        PutIfAbsent(root, "scrollHostH", R(s.ScrollHostH));
        // A string stands in when the flag is set, because System.Text.Json rejects NaN doubles
        // under default options.
        PutIfAbsent(root, "listH", s.ListHNaN ? "NaN" : R(s.ListH));
        PutIfAbsent(root, "listW", R(s.ListW));
        PutIfAbsent(root, "listVis", s.ListVis);
        PutIfAbsent(root, "fullRows", s.FullRows);
        PutIfAbsent(root, "peerAvail", R(s.PeerAvail));
        PutIfAbsent(root, "itemCount", s.ItemCount);
        PutIfAbsent(root, "scrollIntoView", s.ScrollIntoView);
        PutIfAbsent(root, "railOuterW", R(s.RailOuterW));
        PutIfAbsent(root, "railHostVis", s.RailHostVis);
        PutIfAbsent(root, "railOpacity", R(s.RailOpacity));
        // The bool is stored as 1 or 0, the same numeric form as the skipped marker.
        PutIfAbsent(root, "canScroll", s.CanScroll ? 1 : 0);
        PutIfAbsent(root, "extent", R(s.Extent));
        PutIfAbsent(root, "viewport", R(s.Viewport));
    }

    /// <summary>
    /// Keeps any value already set by the header or extra, so snapshot fields only fill gaps.
    /// </summary>
    private static void PutIfAbsent(System.Collections.Generic.Dictionary<string, object?> root, string key, object? value)
    {
        if (!root.ContainsKey(key))
        {
            root[key] = value;
        }
    }
}
