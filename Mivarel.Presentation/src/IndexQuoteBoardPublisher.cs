namespace Mivarel.Presentation;

/// <summary>
/// Process-wide last-good <see cref="IndexMarketQuoteInput"/> snapshot.
/// </summary>
public static class IndexQuoteBoardPublisher
{
    private static readonly object Gate = new();
    /// <summary>
    /// The array is replaced as a whole and never mutated in place, so a reference handed out by a
    /// reader stays stable after a later Publish.
    /// </summary>
    private static IndexMarketQuoteInput[] _snapshot = Array.Empty<IndexMarketQuoteInput>();
    private static long _publishedAtUtcTicks;
    private static long _revision;

    /// <summary>Latest process-wide quote inputs (empty when none published).</summary>
    public static IReadOnlyList<IndexMarketQuoteInput> Snapshot
    {
        get { lock (Gate) { return _snapshot; } }
    }

    public static DateTimeOffset? PublishedAtUtc
    {
        get
        {
            lock (Gate)
            {
                // Zero ticks marks "never published", so callers get null instead of year-one
                // midnight.
                return _publishedAtUtcTicks <= 0
                    ? null
                    : new DateTimeOffset(_publishedAtUtcTicks, TimeSpan.Zero);
            }
        }
    }

    /// <summary>Monotonic revision; increases on each <see cref="Publish"/> with non-empty inputs.</summary>
    public static long Revision
    {
        get { lock (Gate) { return _revision; } }
    }

    /// <summary>Reads the last-good snapshot and its revision.</summary>
    public static bool TryGetSnapshot(out IReadOnlyList<IndexMarketQuoteInput> snapshot, out long revision)
    {
        lock (Gate)
        {
            snapshot = _snapshot;
            revision = _revision;
            // Returns the snapshot and revision even when empty; the result only reports whether
            // any rows exist.
            return snapshot.Count > 0;
        }
    }

    /// <summary>Raised after <see cref="Publish"/> stores non-empty inputs. Payload is the new <see cref="Revision"/>.</summary>
    public static event Action<long>? Published;

    /// <param name="inputs">Non-empty row set; empty is ignored (keep last-good).</param>
    public static long Publish(IReadOnlyList<IndexMarketQuoteInput> inputs)
    {
        // Empty or null input keeps the last good snapshot and revision, so one failed fetch does
        // not blank the board.
        if (inputs is null || inputs.Count == 0)
        {
            return Revision;
        }

        long revision;
        lock (Gate)
        {
            // Copies the input so later changes to the caller's list cannot alter the published
            // snapshot.
            _snapshot = inputs.ToArray();
            _publishedAtUtcTicks = DateTime.UtcNow.Ticks;
            revision = ++_revision;
        }

        // The event is raised outside the lock so handlers can read the snapshot without
        // deadlocking; it may run after a newer Publish has already landed.
        Published?.Invoke(revision);
        return revision;
    }

    public static bool TryGetInput(string code, out IndexMarketQuoteInput input)
    {
        input = null!;
        if (string.IsNullOrWhiteSpace(code))
        {
            return false;
        }

        lock (Gate)
        {
            foreach (var candidate in _snapshot)
            {
                // The match ignores case and surrounding whitespace on the requested code only;
                // the stored Code is compared as it is.
                if (string.Equals(candidate.Code, code.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    input = candidate;
                    // The first match is returned even when both prices are zero, but the result
                    // is false, so callers can tell "row present, no usable price" from "no row".
                    return candidate.Last > 0d || candidate.PrevClose > 0d;
                }
            }
        }

        return false;
    }

    /// <summary>True when process snapshot exists and was published recently enough to trust for apply-only.</summary>
    public static bool HasFreshSnapshot(TimeSpan maxAge)
    {
        var published = PublishedAtUtc;
        // A timestamp in the future gives a negative age, which always passes the max-age check.
        return published is not null && DateTimeOffset.UtcNow - published.Value <= maxAge;
    }
}
