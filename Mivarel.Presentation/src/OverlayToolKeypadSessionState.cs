/*
 * Holds per-session keypad state: a suspend flag, a tag count, and two counters that callers
 * capture and later compare to tell whether a newer open or ensure pass has started since.
 */
namespace Mivarel.Presentation;

public sealed class OverlayToolKeypadSessionState
{
    private int _keypadOpenVersion;
    private int _ensureGeneration;

    public bool KeypadSuspended { get; set; }
    public int TagCount { get; set; }

    public int KeypadOpenVersion => Volatile.Read(ref _keypadOpenVersion);

    public int EnsureGeneration => Volatile.Read(ref _ensureGeneration);

    public int BumpKeypadOpenVersion() => Interlocked.Increment(ref _keypadOpenVersion);

    public bool MatchesKeypadOpenVersion(int version) => version == KeypadOpenVersion;

    public int BumpEnsureGeneration() => Interlocked.Increment(ref _ensureGeneration);

    public bool MatchesEnsureGeneration(int generation) => generation == EnsureGeneration;

    public void SuspendKeypad() => KeypadSuspended = true;

    public void ResumeKeypad() => KeypadSuspended = false;

    public void Clear()
    {
        KeypadSuspended = false;
        TagCount = 0;
        // Bumping both counters makes any version captured before Clear fail its Matches check.
        BumpKeypadOpenVersion();
        BumpEnsureGeneration();
    }
}
