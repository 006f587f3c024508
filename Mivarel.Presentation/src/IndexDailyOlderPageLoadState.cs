/*
 * Tracks one in-flight load of older daily pages. A generation counter is captured by callers and
 * compared later to drop stale responses. The state also keeps the code being loaded and a
 * frontier trade date with a skip count, recorded when an older page comes back empty. Begin keeps
 * the frontier only while the code stays the same ignoring case, and Clear wipes everything. Only
 * Generation uses Volatile and Interlocked access; the other properties are plain.
 */
using System;
using System.Threading;

namespace Mivarel.Presentation;

/// <summary>增量补拉时的在途代际与 empty_older 冻结状态。</summary>
public sealed class IndexDailyOlderPageLoadState
{
    private int _generation;

    public int Generation
    {
        get => Volatile.Read(ref _generation);
        set => Volatile.Write(ref _generation, value);
    }

    public bool InFlight { get; set; }

    public string Code { get; set; } = string.Empty;

    public string EmptyFrontierTradeDate { get; set; } = string.Empty;

    public int EmptySkipCount { get; set; }

    /// <summary>
    /// Interlocked gives each concurrent bump its own value and returns the new one; for example, 4
    /// becomes 5.
    /// </summary>
    public int BumpGeneration()
        => Interlocked.Increment(ref _generation);

    /// <summary>
    /// A caller that captured 4 before a bump to 5 gets false and should discard its response.
    /// </summary>
    public bool MatchesGeneration(int generation)
        => generation == Generation;

    public void Begin(string code)
    {
        var normalized = code ?? string.Empty;
        // "sh01" followed by "SH01" keeps the frontier and skip count; a null code is stored as
        // empty.
        if (!string.Equals(Code, normalized, StringComparison.OrdinalIgnoreCase))
        {
            EmptyFrontierTradeDate = string.Empty;
            EmptySkipCount = 0;
        }

        Code = normalized;
        InFlight = true;
    }

    public void End()
    {
        InFlight = false;
    }

    /// <summary>
    /// Bumps the generation so in-flight responses go stale, and resets the frontier and the code;
    /// End then clears the in-flight flag.
    /// </summary>
    public void Clear()
    {
        BumpGeneration();
        EmptyFrontierTradeDate = string.Empty;
        EmptySkipCount = 0;
        Code = string.Empty;
        End();
    }

    public void NoteEmptyOlderTip(string? tip)
    {
        EmptyFrontierTradeDate = tip ?? string.Empty;
        // The count goes up on every empty tip, including a repeat of the same tip; only
        // ClearEmptyFrontier, Clear or a code change resets it.
        EmptySkipCount++;
    }

    public void ClearEmptyFrontier()
    {
        EmptyFrontierTradeDate = string.Empty;
        EmptySkipCount = 0;
    }
}
