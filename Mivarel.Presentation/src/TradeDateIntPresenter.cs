/*
 * Packs a date into a yyyyMMdd integer, dropping the time of day.
 */
using System;

namespace Mivarel.Presentation;

public static class TradeDateIntPresenter
{
    public static int FromDateTime(DateTime date) =>
        date.Year * 10000 + date.Month * 100 + date.Day;
}
