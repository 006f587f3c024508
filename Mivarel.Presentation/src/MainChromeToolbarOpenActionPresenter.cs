/*
 * Turns a main-chrome command into an open-action plan. Only an OpenLegacyBoardSection command
 * that carries a section yields a handled plan that targets that section. Every other command
 * yields an unhandled plan with no section and the Unavailable target.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public static class MainChromeToolbarOpenActionPresenter
{
    public static MainChromeToolbarOpenActionPlan Build(MainChromeCommand command)
    {
        // Both conditions must hold, so a command of the right kind without a section value still
        // falls through to Unavailable.
        if (command.Kind == MainChromeCommandKind.OpenLegacyBoardSection &&
            command.LegacyBoardSection.HasValue)
        {
            var section = command.LegacyBoardSection.Value;
            return MainChromeToolbarOpenActionPlan.Create(command, section);
        }

        return MainChromeToolbarOpenActionPlan.Unavailable(command);
    }
}

public sealed record MainChromeToolbarOpenActionPlan(
    bool IsHandled,
    MainChromeCommand Command,
    LegacyBoardSection? LegacyBoardSection,
    MainChromeToolbarOpenActionTarget Target)
{
    public static MainChromeToolbarOpenActionPlan Create(
        MainChromeCommand command,
        LegacyBoardSection section) =>
        new(true, command, section, MainChromeToolbarOpenActionTarget.OpenLegacyBoardSection);

    public static MainChromeToolbarOpenActionPlan Unavailable(
        MainChromeCommand command) =>
        new(
            false,
            command,
            null,
            MainChromeToolbarOpenActionTarget.Unavailable);
}
