/*
 * Builds a month-to-date report range: from the first day of the given date's month through that
 * date, both as yyyy-MM-dd strings.
 */
using System;
using System.Text.Json.Serialization;

namespace Mivarel.Presentation;

public static class AccountReportDateRangePresenter
{
    public static AccountReportDateRange Build(DateTime today)
    {
        // Drops the time of day so only the calendar date counts.
        var normalized = today.Date;
        return new AccountReportDateRange(
            new DateTime(normalized.Year, normalized.Month, 1).ToString("yyyy-MM-dd"),
            normalized.ToString("yyyy-MM-dd"));
    }
}

public sealed record AccountReportDateRange(
    [property: JsonPropertyName("StartDate")] string StartDate,
    [property: JsonPropertyName("EndDate")] string EndDate);
