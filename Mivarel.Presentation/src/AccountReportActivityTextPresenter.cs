/*
 * Formats activity-list cells, showing missing values as "---".
 */
namespace Mivarel.Presentation;

/// <summary>Activity list text formatting for presentation layer.</summary>
public static class AccountReportActivityTextPresenter
{
    /// <summary>
    /// Any time up to one day after DateTime.MinValue counts as unset, including default(DateTime).
    /// </summary>
    public static string FormatOccurredAt(DateTime occurredAt)
        => occurredAt <= DateTime.MinValue.AddDays(1) ? "---" : occurredAt.ToString("yyyy-MM-dd HH:mm:ss");

    public static string FormatText(string? value) => string.IsNullOrWhiteSpace(value) ? "---" : value;
}
