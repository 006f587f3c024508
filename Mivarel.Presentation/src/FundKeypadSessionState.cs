/*
 * Keeps one keypad picker session's entries, catalog fingerprints, suspend depth and dialog flag,
 * along with a build gate and a UI-apply generation. Only the gate and the generation use
 * Interlocked and Volatile; the other members are plain auto-properties.
 */
using System.Threading;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Mutable keypad picker session state (entries, gates, suspend, dialog flags).</summary>
public sealed class FundKeypadSessionState
{
    private int _buildGate;
    private int _uiApplyGeneration;

    public IReadOnlyList<FundKeypadEntry> Entries { get; set; } = Array.Empty<FundKeypadEntry>();
    public bool EntriesBuilt { get; set; }
    public string? CatalogFingerprint { get; set; }
    public string? PendingFingerprint { get; set; }
    public int SuspendCount { get; set; }
    public bool SpliceSelectDialogOpen { get; set; }

    public int UiApplyGeneration
    {
        get => Volatile.Read(ref _uiApplyGeneration);
        set => Volatile.Write(ref _uiApplyGeneration, value);
    }

    public bool IsSuspended => SuspendCount > 0;

    /// <summary>
    /// Only the caller that moves the gate from 0 to 1 gets true. ExitBuild reopens the gate
    /// unconditionally, whoever calls it.
    /// </summary>
    public bool TryEnterBuild()
        => Interlocked.CompareExchange(ref _buildGate, 1, 0) == 0;

    public void ExitBuild() => Interlocked.Exchange(ref _buildGate, 0);

    public int BumpUiApplyGeneration()
        => Interlocked.Increment(ref _uiApplyGeneration);

    /// <summary>
    /// A captured generation stops matching after any later bump or set. For example, capturing 4
    /// and then bumping to 5 makes this return false.
    /// </summary>
    public bool MatchesUiApplyGeneration(int generation)
        => generation == UiApplyGeneration;

    public void Suspend() => SuspendCount++;

    /// <summary>
    /// Extra Resume calls stop at zero instead of going negative.
    /// </summary>
    public void Resume()
    {
        if (SuspendCount > 0)
            SuspendCount--;
    }

    public void Clear()
    {
        Entries = Array.Empty<FundKeypadEntry>();
        EntriesBuilt = false;
        CatalogFingerprint = null;
        PendingFingerprint = null;
        SuspendCount = 0;
        SpliceSelectDialogOpen = false;
        // Bumping here makes every generation captured before Clear stale. Releasing the gate lets
        // a new build start.
        BumpUiApplyGeneration();
        ExitBuild();
    }
}
