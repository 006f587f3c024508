/*
 * Finds a font scale's position in an options list by linear search with ==, returning the first
 * match. When there is no match it returns fallbackIndex (1 by default) as given, even for an
 * empty list.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class UiFontScaleIndexPresenter
{
    public static int IndexOf(UiFontScale scale, IReadOnlyList<UiFontScale> options, int fallbackIndex = 1)
    {
        ArgumentNullException.ThrowIfNull(options);
        for (var i = 0; i < options.Count; i++)
        {
            if (options[i] == scale)
                return i;
        }

        return fallbackIndex;
    }
}
