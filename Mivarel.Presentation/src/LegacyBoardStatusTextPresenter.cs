/*
 * Turns Legacy board state into display strings: source and filter lines, trade-day captions, and
 * a network/CRM endpoint line, with every literal taken from LegacyBoardStatusTextCopyPresenter.
 * BuildStatusDetails is the composite entry point. It first lets the MoneyNav section override the
 * source text and filter summary, then passes the resolved source to BuildSourceDetail and the
 * endpoint status to BuildEndpointStatus. FormatBoardDate and NormalizeBoardCaptionDate both parse
 * through TryParseBoardTradeDay, so they accept the same date inputs. The class keeps no state of
 * its own.
 */
namespace Mivarel.Presentation;
using Mivarel.Application;
using Mivarel.Application.NavStore;

/// <summary>
/// Builds Legacy board source, filter and status display text.
/// </summary>
public static class LegacyBoardStatusTextPresenter
{
    public static string BuildTodayTradeDay(DateTime today)
    {
        // No culture is passed here, so the current culture's calendar shapes the digits, unlike
        // LegacyOverviewDatePresenter, which formats with the invariant culture.
        return today.ToString("yyyy-MM-dd");
    }

    /// <summary>Header line before the first successful Legacy board screen.</summary>
    public static string BuildInitialHeaderText() =>
        LegacyBoardStatusTextCopyPresenter.WaitingFirstScreen;

    /// <summary>Source text shown when the Legacy board has not loaded data yet.</summary>
    public static string BuildNotLoadedSourceText() =>
        LegacyBoardStatusTextCopyPresenter.SourceNotLoaded;

    /// <summary>Source detail line combining source text, trade day and row counts.</summary>
    public static string BuildSourceDetail(
        string sourceText,
        string tradeDay,
        int visibleRowCount,
        int sourceRowCount)
    {
        // A null, empty or whitespace-only source falls back to the not-loaded copy, so the left
        // detail line never starts blank.
        var expression = string.IsNullOrWhiteSpace(sourceText)
            ? LegacyBoardStatusTextCopyPresenter.SourceNotLoaded
            : sourceText.Trim();
        // The trade day is trimmed before formatting, and a blank value takes the unknown-day copy
        // instead. The two row counts go through to FormatSourceDetail unchanged.
        var losslessParam = string.IsNullOrWhiteSpace(tradeDay)
            ? LegacyBoardStatusTextCopyPresenter.TradeDayUnknown
            : LegacyBoardStatusTextCopyPresenter.FormatTradeDay(tradeDay.Trim());
        return LegacyBoardStatusTextCopyPresenter.FormatSourceDetail(
            expression,
            losslessParam,
            visibleRowCount,
            sourceRowCount);
    }

    /// <summary>Formats a trade day as a Chinese date with weekday; returns the input when unparseable.</summary>
    public static string FormatBoardDate(string tradeDay)
    {
        // TryParseBoardTradeDay calls Trim on its argument, so tradeDay must not be null here.
        if (!TryParseBoardTradeDay(tradeDay, out var date))
        {
            // Unparseable text comes back exactly as given, untrimmed, so callers can pass already
            // formatted captions through.
            return tradeDay;
        }

        var weekday = ToWeekdayCn(date.DayOfWeek);
        return LegacyBoardStatusTextCopyPresenter.FormatChineseDateWithWeek(date, weekday);
    }

    /// <summary>Normalize grid/list/search date caption line to YYYY年M月D日 周X.</summary>
    public static string NormalizeBoardCaptionDate(string headerOrTradeDay)
    {
        // Null becomes an empty string, and trimming ensures any double space found next cannot
        // sit at index 0.
        var source = (headerOrTradeDay ?? string.Empty).Trim();
        if (source.Length == 0)
        {
            return source;
        }

        // A header may carry extra text after a double space; only the part before the first
        // double space is treated as the date. Example: "yyyy-MM-dd  rest" gives the date portion
        // "yyyy-MM-dd".
        var dateEnd = source.IndexOf("  ", StringComparison.Ordinal);
        var datePortion = dateEnd > 0 ? source[..dateEnd].Trim() : source;
        // An ISO-like date, or any text starting with one, is rebuilt in the Chinese
        // date-with-weekday form.
        if (TryParseBoardTradeDay(datePortion, out _))
        {
            return FormatBoardDate(datePortion);
        }

        // Text already in the Chinese form (it contains 年 and the weekday token) only has its day
        // spacing replaced with the day token, and the trailing part after the double space is
        // dropped.
        if (datePortion.Contains('年', StringComparison.Ordinal)
            && datePortion.Contains(LegacyBoardStatusTextCopyPresenter.WeekdayToken, StringComparison.Ordinal))
        {
            return datePortion.Replace(
                LegacyBoardStatusTextCopyPresenter.DaySpace,
                LegacyBoardStatusTextCopyPresenter.DayToken,
                StringComparison.Ordinal);
        }

        // Anything else returns the whole trimmed source, including any text after the double
        // space.
        return source;
    }

    /// <summary>Parses a leading yyyy-MM-dd, otherwise the whole text.</summary>
    private static bool TryParseBoardTradeDay(string tradeDay, out DateOnly result)
    {
        var normalized = tradeDay.Trim();
        // When position 4 holds '-', only the first ten characters are tried, so a value like
        // "yyyy-MM-dd HH:mm:ss" parses by its date prefix. If that fails, the whole text is tried
        // with DateOnly.TryParse under the current culture.
        if (normalized.Length >= 10 && normalized[4] == '-'
            && DateOnly.TryParse(normalized[..10], out result))
        {
            return true;
        }

        return DateOnly.TryParse(normalized, out result);
    }

    /// <summary>Compact yyyy-MM-dd in secondary line.</summary>
    public static string FormatDateCompact(string tradeDay)
    {
        // DateOnly.TryParse returns false on null or unparseable text, and the input then comes
        // back unchanged.
        if (!DateOnly.TryParse(tradeDay, out var date))
        {
            return tradeDay;
        }

        return date.ToString("yyyy-MM-dd");
    }

    /// <summary>Loading state before first successful Legacy board read.</summary>
    public static string BuildLoadingSourceText() =>
        LegacyBoardStatusTextCopyPresenter.LoadingLocalNavSnapshot;

    /// <summary>Legacy board snapshot source text: row count when loaded, hint otherwise.</summary>
    public static string BuildSnapshotSourceText(NavBoardSnapshot snapshot)
    {
        ArgumentNullException.ThrowIfNull(snapshot);

        // Any availability other than Loaded shows the snapshot's hint text after the source
        // prefix. Only Loaded shows the row count.
        if (snapshot.Availability != NavBoardAvailability.Loaded)
        {
            return LegacyBoardStatusTextCopyPresenter.SourcePrefix + snapshot.HintText;
        }

        return LegacyBoardStatusTextCopyPresenter.FormatSnapshot2LatestRows(snapshot.Rows.Count);
    }

    /// <summary>Favorite tab snapshot source line.</summary>
    public static string BuildFavoriteSnapshotSourceText(string displayName, int rowCount) =>
        LegacyBoardStatusTextCopyPresenter.FormatNamedSourceRows(displayName, rowCount);

    /// <summary>Favorite list local fallback source line.</summary>
    public static string BuildLocalFallbackSourceText(int rowCount) =>
        LegacyBoardStatusTextCopyPresenter.FormatLocalFallbackRows(rowCount);

    public static string ResolveSourceText(
        LegacyBoardSection section,
        string sourceText,
        int sourceRowCount)
    {
        // For MoneyNav, a positive source count replaces the caller's text with the all-rows copy.
        // With zero rows the caller's text is kept, so BuildSourceDetail can still fall back to
        // not-loaded.
        if (section == LegacyBoardSection.MoneyNav
            && sourceRowCount > 0)
        {
            return LegacyBoardStatusTextCopyPresenter.FormatMoneyNavAllRows(sourceRowCount);
        }

        return sourceText;
    }

    public static string ResolveFilterSummary(
        LegacyBoardSection section,
        string normalFilterSummary)
    {
        // MoneyNav always shows its fixed all-funds filter and ignores the normal summary.
        if (section != LegacyBoardSection.MoneyNav)
        {
            return normalFilterSummary;
        }

        return LegacyBoardStatusTextCopyPresenter.FilterMoneyNavAll;
    }

    public static LegacyBoardStatusDetails BuildStatusDetails(
        LegacyBoardSection section,
        string sourceText,
        string tradeDay,
        int visibleRowCount,
        int sourceRowCount,
        string normalFilterSummary,
        LegacyBoardEndpointStatus endpointStatus)
    {
        // The MoneyNav overrides are resolved first, so the left line reflects them before the
        // blank-source fallback in BuildSourceDetail applies.
        var resolvedSource = ResolveSourceText(section, sourceText, sourceRowCount);
        var resolvedFilter = ResolveFilterSummary(section, normalFilterSummary);
        return new LegacyBoardStatusDetails(
            LeftDetailText: BuildSourceDetail(
                resolvedSource,
                tradeDay,
                visibleRowCount,
                sourceRowCount),
            MidDetailText: resolvedFilter,
            RightDetailText: BuildEndpointStatus(endpointStatus));
    }

    public static string BuildEndpointStatus(LegacyBoardEndpointStatus status)
    {
        var networkText = status.IsNetworkAvailable
            ? LegacyBoardStatusTextCopyPresenter.NetworkOnline
            : LegacyBoardStatusTextCopyPresenter.NetworkOffline;

        // Any CRM status other than Ready or Failed is shown as pending.
        var crmText = status.CrmStatus switch
        {
            LegacyBoardCrmStatus.Ready => BuildReadyCrmStatus(status.CompanyCount),
            LegacyBoardCrmStatus.Failed => BuildFailedCrmStatus(status.FailureReason),
            _ => LegacyBoardStatusTextCopyPresenter.CrmPending,
        };

        // The right detail line is always "network / crm", joined with a slash and spaces.
        return networkText + " / " + crmText;
    }

    private static string BuildReadyCrmStatus(int companyCount)
    {
        // A zero or negative company count shows the plain ready text without a number.
        if (companyCount <= 0)
        {
            return LegacyBoardStatusTextCopyPresenter.CrmReady;
        }

        return LegacyBoardStatusTextCopyPresenter.FormatCrmReadyWithCount(companyCount);
    }

    private static string BuildFailedCrmStatus(string? failureReason)
    {
        // A blank failure reason shows the unknown-reason copy, and a non-blank one is trimmed.
        return LegacyBoardStatusTextCopyPresenter.FormatCrmFailed(
            string.IsNullOrWhiteSpace(failureReason)
                ? LegacyBoardStatusTextCopyPresenter.ReasonUnknown
                : failureReason.Trim());
    }

    private static string ToWeekdayCn(DayOfWeek dayOfWeek)
    {
        // A DayOfWeek value outside the seven named days yields an empty weekday.
        return dayOfWeek switch
        {
            DayOfWeek.Monday => LegacyBoardStatusTextCopyPresenter.WeekdayMon,
            DayOfWeek.Tuesday => LegacyBoardStatusTextCopyPresenter.WeekdayTue,
            DayOfWeek.Wednesday => LegacyBoardStatusTextCopyPresenter.WeekdayWed,
            DayOfWeek.Thursday => LegacyBoardStatusTextCopyPresenter.WeekdayThu,
            DayOfWeek.Friday => LegacyBoardStatusTextCopyPresenter.WeekdayFri,
            DayOfWeek.Saturday => LegacyBoardStatusTextCopyPresenter.WeekdaySat,
            DayOfWeek.Sunday => LegacyBoardStatusTextCopyPresenter.WeekdaySun,
            _ => string.Empty
        };
    }
}

/// <summary>
/// Carries the three footer texts from BuildStatusDetails: the source detail on the left, the
/// filter summary in the middle, and the endpoint status on the right.
/// </summary>
public sealed record LegacyBoardStatusDetails(
    string LeftDetailText,
    string MidDetailText,
    string RightDetailText);

/// <summary>
/// With the defaults, a Ready status shows the plain ready text (count 0) and a Failed status shows
/// the unknown reason (null).
/// </summary>
public sealed record LegacyBoardEndpointStatus(
    bool IsNetworkAvailable,
    LegacyBoardCrmStatus CrmStatus,
    int CompanyCount = 0,
    string? FailureReason = null);
