/*
 * Counts buttons and separators in the public-universe toolbar layout and turns those counts into
 * a width estimate for the toolbar content and for the whole chrome row. Each estimate rebuilds
 * the layout through MainChromeDefinitionPresenter.BuildToolbarLayout, so results follow whatever
 * that layout currently holds. CountButtons and CountSeparators split entries on IsSeparator, so
 * together they account for every entry.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application;

namespace Mivarel.Presentation;

public static class MainChromeToolbarLayoutPresenter
{
    public const double ButtonMinWidth = 40;
    public const double ButtonContentWidth = 40;
    public const double ItemSpacing = 2;
    public const double SeparatorWidth = 2;
    public const double SeparatorSideMargin = 6;
    public const double ChromeHorizontalPadding = 16;

    public static int VisibleButtonCount =>
        CountButtons(MainChromeDefinitionPresenter.BuildToolbarLayout(ChromeNavUniverse.Public));

    public static int SeparatorCount =>
        CountSeparators(MainChromeDefinitionPresenter.BuildToolbarLayout(ChromeNavUniverse.Public));

    public static int CountButtons(IReadOnlyList<MainChromeToolbarEntry> layout)
    {
        ArgumentNullException.ThrowIfNull(layout);
        var n = 0;
        foreach (var entry in layout)
        {
            if (!entry.IsSeparator)
                n++;
        }

        return n;
    }

    public static int CountSeparators(IReadOnlyList<MainChromeToolbarEntry> layout)
    {
        ArgumentNullException.ThrowIfNull(layout);
        var n = 0;
        foreach (var entry in layout)
        {
            if (entry.IsSeparator)
                n++;
        }

        return n;
    }

    public static double EstimateContentWidth()
    {
        var layout = MainChromeDefinitionPresenter.BuildToolbarLayout(ChromeNavUniverse.Public);
        var buttons = CountButtons(layout);
        var seps = CountSeparators(layout);
        var buttonWidth = buttons * ButtonMinWidth;
        var sepWidth = seps * (SeparatorWidth + SeparatorSideMargin * 2);
        // Gaps sit only between items, so n items give n-1 gaps, and Math.Max keeps an empty
        // layout at 0 instead of -2. Example: 10 buttons and 2 separators give 400 + 2*14 + 11*2 =
        // 450.
        var spacing = Math.Max(0, buttons + seps - 1) * ItemSpacing;
        return buttonWidth + sepWidth + spacing;
    }

    public static double EstimateRowWidth() =>
        EstimateContentWidth() + ChromeHorizontalPadding;

    public static bool IsL1PrimaryToolbarEntry(string label) =>
        MainChromeDefinitionPresenter.IsPrimaryShellToolbarEntry(label ?? string.Empty);
}
