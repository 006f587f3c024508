/*
 * Immutable records describe the main chrome's menus, their entries and the commands they raise;
 * MainChromeCommand's factories pair a command kind with the optional board section and nav
 * universe that kind uses, leaving the others null.
 */
using System.Collections.Generic;
using Mivarel.Application;
using Mivarel.Application.NavStore;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public sealed record MainChromeMenuDefinition(
    string Title,
    IReadOnlyList<string> Entries);

public sealed record MainChromeMenuEntry(
    string DisplayText,
    string AcceleratorText);

public sealed record MainChromeCommand(
    MainChromeCommandKind Kind,
    LegacyBoardSection? LegacyBoardSection,
    ChromeNavUniverse? NavUniverse = null)
{
    /// <summary>
    /// Both optional targets stay null, so a plain kind carries neither a section nor a universe.
    /// </summary>
    public static MainChromeCommand Create(
        MainChromeCommandKind kind) =>
        new(kind, LegacyBoardSection: null);

    public static MainChromeCommand OpenLegacyBoardSection(
        LegacyBoardSection section) =>
        new(MainChromeCommandKind.OpenLegacyBoardSection, section);

    public static MainChromeCommand OpenNavUniverse(
        ChromeNavUniverse universe,
        LegacyBoardSection section) =>
        new(
            MainChromeCommandKind.OpenNavUniverse,
            section,
            universe);
}
