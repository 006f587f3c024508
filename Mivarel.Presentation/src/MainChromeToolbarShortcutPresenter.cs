/*
 * Maps keyboard input to toolbar route strings: Ctrl with digits 1–4, Ctrl+B, Ctrl+F, and the
 * F3/F12 menu accelerators. It also holds a fixed catalogue of shortcut descriptions and per-label
 * hint texts. Each Try method sets its out route to null first, so a false result leaves route
 * null. IsPublicShellInstantRoute and FormatPublicShellShortcutBlocked let callers tell which
 * routes belong to the public shell and build the message shown when those routes are blocked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>顶栏快捷键目录与按键解析。</summary>
public static class MainChromeToolbarShortcutPresenter
{
    public static bool TryResolvePrimaryDigit(bool controlDown, int digit, out string? route)
    {
        route = null;
        // Out-of-range digits are rejected here, so no accepted digit reaches the switch's default
        // arm; for example, Ctrl+5 returns false.
        if (!controlDown || digit is < 1 or > 4)
            return false;

        route = digit switch
        {
            1 => RouteNav,
            2 => RouteIndex,
            3 => RouteAccount,
            4 => RouteGuzhi,
            _ => null
        };

        return route is not null;
    }

    public static bool TryResolveCompareLetter(bool controlDown, char letter, out string? route)
    {
        route = null;
        // The comparison is case-insensitive, so 'b' and 'B' both resolve to RouteCompare.
        if (!controlDown || char.ToUpperInvariant(letter) != 'B')
            return false;

        route = RouteCompare;
        return true;
    }

    public static bool TryResolveSearchLetter(bool controlDown, char letter) =>
        controlDown && char.ToUpperInvariant(letter) == 'F';

    public static bool UsesXamlKeyboardAccelerator => false;

    public static bool TryResolveMenuAccelerator(string? accelerator, out string? route)
    {
        route = null;
        if (string.IsNullOrWhiteSpace(accelerator))
            return false;

        // Text is trimmed and upper-cased before matching, so " f3 " resolves to RouteNav.
        route = accelerator.Trim().ToUpperInvariant() switch
        {
            "F3" => RouteNav,
            "F12" => RouteAccount,
            _ => null
        };

        return route is not null;
    }

    public const string RouteNav = "L1.Nav";
    public const string RouteIndex = "L1.Index";
    public const string RouteAccount = "L1.Account";
    public const string RouteGuzhi = "L1.Guzhi";
    public const string RouteCompare = "L1.Compare";

    public static IReadOnlyList<string> CataloguedShortcuts { get; } =
    [
        "Ctrl+1..4 L1",
        "Ctrl+B Compare",
        "Ctrl+F KeypadSearch",
        "F3/F12 Shell",
        "F5/F8/F10 FundActions",
        "Slash/Digit/Letter Keypad",
    ];

    /// <summary>
    /// Labels are matched after trimming, and unknown or null labels give an empty string rather
    /// than null.
    /// </summary>
    public static string FormatShortcutHint(string label) =>
        (label ?? string.Empty).Trim() switch
        {
            "净值" => "Ctrl+1",
            "指数" => "Ctrl+2",
            "账户" => "Ctrl+3",
            "估值" => "Ctrl+4",
            "比较" => "Ctrl+B",
            "搜索" => "Ctrl+F",
            _ => string.Empty,
        };

    public static string FormatPublicShellShortcutBlocked(ChromeNavUniverse universe)
    {
        // Any universe other than Collective or Private, Public included, uses the Public copy.
        var label = universe switch
        {
            ChromeNavUniverse.Collective => ChromeNavUniverseCopyPresenter.Collective,
            ChromeNavUniverse.Private => ChromeNavUniverseCopyPresenter.Private,
            _ => ChromeNavUniverseCopyPresenter.Public,
        };

        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("MainChromeToolbarFormatPublicShellShortcutBlocked", "{0}壳下公募专用快捷键不可用（Ctrl+2/3/4、Ctrl+B、F12）"),
            label);
    }

    /// <summary>
    /// RouteNav is not in this set, so this returns false for the Ctrl+1 and F3 route.
    /// </summary>
    public static bool IsPublicShellInstantRoute(string route) =>
        route is RouteIndex or RouteAccount or RouteGuzhi or RouteCompare;
}
