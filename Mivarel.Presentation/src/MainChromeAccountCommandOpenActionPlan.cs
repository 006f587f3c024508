namespace Mivarel.Presentation;

// Planner result for the account command-row open action.
//
//   * Handled=false -> Target = Unavailable
//   * Handled=true  -> Target as supplied by the caller
public sealed record MainChromeAccountCommandOpenActionPlan(
    bool IsHandled,
    MainChromeCommandKind CommandKind,
    MainChromeAccountCommandOpenActionTarget Target)
{
    /// <summary>
    /// Always yields a handled plan; the target is passed through unchanged, so choosing it is up
    /// to the caller.
    /// </summary>
    public static MainChromeAccountCommandOpenActionPlan Create(
        MainChromeCommandKind commandKind,
        MainChromeAccountCommandOpenActionTarget target)
    {
        return new MainChromeAccountCommandOpenActionPlan(true, commandKind, target);
    }

    /// <summary>
    /// The command kind is still recorded so the caller can tell which command went unhandled.
    /// </summary>
    public static MainChromeAccountCommandOpenActionPlan Unavailable(
        MainChromeCommandKind commandKind)
    {
        // Unavailable plan: command not handled, Target=Unavailable.
        return new MainChromeAccountCommandOpenActionPlan(
            false, commandKind, MainChromeAccountCommandOpenActionTarget.Unavailable);
    }
}
