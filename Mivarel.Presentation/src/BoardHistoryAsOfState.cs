/*
 * Holds the As-of draft date for the NAV and money-supply boards, a restore-in-flight flag and a
 * query generation counter. A caller can tag a query with the value BumpQueryGeneration returns
 * and later test it with MatchesQueryGeneration, so any later bump makes older tags stop matching.
 * Clear resets drafts and flag but leaves the generation unchanged.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>Unified As-of drafts for legacy NAV / MONEY boards.</summary>
public sealed class BoardHistoryAsOfState
{
    private int _queryGeneration;

    public DateOnly? NavDraft { get; set; }
    public DateOnly? MoneyDraft { get; set; }
    public bool IsDraftRestoreInFlight { get; set; }

    public int QueryGeneration => Volatile.Read(ref _queryGeneration);

    /// <summary>
    /// Any section other than MoneySupply reads and writes the NAV draft.
    /// </summary>
    public DateOnly? DraftFor(LegacyBoardSection section) =>
        section == LegacyBoardSection.MoneySupply ? MoneyDraft : NavDraft;

    public void SetDraft(LegacyBoardSection section, DateOnly? day)
    {
        if (section == LegacyBoardSection.MoneySupply)
            MoneyDraft = day;
        else
            NavDraft = day;
    }

    public int BumpQueryGeneration()
    {
        return Interlocked.Increment(ref _queryGeneration);
    }

    public bool MatchesQueryGeneration(int generation) =>
        generation == QueryGeneration;

    public void ClearDrafts()
    {
        NavDraft = null;
        MoneyDraft = null;
    }

    public void Clear()
    {
        ClearDrafts();
        IsDraftRestoreInFlight = false;
    }
}
