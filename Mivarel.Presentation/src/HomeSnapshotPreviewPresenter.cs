/*
 * Builds the mid-zone status line shown while the home snapshot preview loads or refreshes. The
 * prefix builders choose one of four refresh-outcome texts. ToFailedSnapshotRefreshPrefix later
 * maps an already chosen prefix to its failed counterpart. BuildSnapshotRefreshStatus joins a
 * prefix, a board date, a title and an optional detail, and ResolveSnapshotVersion picks the
 * version to show from stored rows.
 */
using Mivarel.Application.Ui;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// Provides deterministic mid-zone text construction for home snapshot preview updates.
/// </summary>
public static class HomeSnapshotPreviewPresenter
{
    public static string BuildReadyMidStatus()
        => HomeSnapshotPreviewCopyPresenter.ReadyMidStatus;

    public static string BuildStartupFailureMidStatus()
        => HomeSnapshotPreviewCopyPresenter.StartupFailureMidStatus;

    /// <summary>
    /// The version is trimmed before formatting; a null version throws here.
    /// </summary>
    public static string BuildLocalSnapshotSummaryStatus(string snapshotVersion, int sectionCount)
        => HomeSnapshotPreviewCopyPresenter.FormatLocalSnapshotSummary(snapshotVersion.Trim(), sectionCount);

    /// <summary>
    /// Login fallback selects the pair of login-fallback texts, and success selects Ok over Fail
    /// within either pair.
    /// </summary>
    public static string BuildSnapshotRefreshPrefix(bool isLoginFallback, bool isRefreshSucceeded)
        => isLoginFallback
            ? (isRefreshSucceeded
                ? HomeSnapshotPreviewCopyPresenter.LoginFallbackRefreshOk
                : HomeSnapshotPreviewCopyPresenter.LoginFallbackRefreshFail)
            : (isRefreshSucceeded
                ? HomeSnapshotPreviewCopyPresenter.SnapshotRefreshOk
                : HomeSnapshotPreviewCopyPresenter.SnapshotRefreshFail);

    /// <summary>
    /// Returns default snapshot refresh summary prefix used before response data is known.
    /// </summary>
    public static string BuildDefaultSnapshotRefreshPrefix()
        => BuildSnapshotRefreshPrefix(isLoginFallback: false, isRefreshSucceeded: true);

    public static string ToFailedSnapshotRefreshPrefix(string? midStatusPrefix)
    {
        var normalized = (midStatusPrefix ?? string.Empty).Trim();
        // Recognition is an exact text comparison after trimming. Either login-fallback text maps
        // to the login-fallback failure text; anything else, including null or empty, maps to the
        // plain failure text.
        return normalized == HomeSnapshotPreviewCopyPresenter.LoginFallbackRefreshOk
            || normalized == HomeSnapshotPreviewCopyPresenter.LoginFallbackRefreshFail
            ? HomeSnapshotPreviewCopyPresenter.LoginFallbackRefreshFail
            : HomeSnapshotPreviewCopyPresenter.SnapshotRefreshFail;
    }

    /// <summary>
    /// Invokes the BuildSnapshotRefreshStatus operation.
    /// </summary>
    /// <param name="midStatusPrefix">The midStatusPrefix value.</param>
    /// <param name="boardDateText">The boardDateText value.</param>
    /// <param name="titleText">The titleText value.</param>
    /// <param name="midStatusDetail">The midStatusDetail value.</param>
    public static string BuildSnapshotRefreshStatus(
        string midStatusPrefix,
        string boardDateText,
        string titleText,
        string midStatusDetail)
    {
        // Example: prefix P, date D and title T give "P D / T". " / detail" is appended only when
        // the detail is still non-blank after the marquee prefix is removed.
        var baseStatus = $"{midStatusPrefix} {boardDateText} / {titleText}";
        var detail = NormalizeMidStatusDetail(midStatusDetail);
        return string.IsNullOrWhiteSpace(detail)
            ? baseStatus
            : $"{baseStatus} / {detail}";
    }

    public static string BuildFundDetailRefreshStatus(string titleText)
        => HomeSnapshotPreviewCopyPresenter.FundDetailRefreshPrefix + (titleText ?? string.Empty).Trim();

    /// <summary>
    /// Invokes the ResolveSnapshotVersion operation.
    /// </summary>
    /// <param name="rows">The rows value.</param>
    /// <param name="preferredSnapshotVersion">The preferredSnapshotVersion value.</param>
    /// <param name="versionSelector">The versionSelector value.</param>
    /// <param name="updatedAtSelector">The updatedAtSelector value.</param>
    public static string ResolveSnapshotVersion<T>(
        IReadOnlyList<T> rows,
        string? preferredSnapshotVersion,
        Func<T, string> versionSelector,
        Func<T, DateTimeOffset> updatedAtSelector)
    {
        ArgumentNullException.ThrowIfNull(rows);
        ArgumentNullException.ThrowIfNull(versionSelector);
        ArgumentNullException.ThrowIfNull(updatedAtSelector);

        // A non-blank preferred version wins outright, even when rows is empty.
        if (!string.IsNullOrWhiteSpace(preferredSnapshotVersion))
        {
            return preferredSnapshotVersion.Trim();
        }

        // Rows are taken newest first, and the first version that is non-blank after trimming is
        // returned. Empty rows, or rows whose versions are all blank, give an empty string. Rows
        // with equal timestamps keep their list order.
        return rows
            .OrderByDescending(updatedAtSelector)
            .Select(versionSelector)
            .Select(version => version?.Trim() ?? string.Empty)
            .FirstOrDefault(version => !string.IsNullOrWhiteSpace(version))
            ?? string.Empty;
    }

    public static string NormalizeMidStatusDetail(string? midStatusDetail)
    {
        var normalized = (midStatusDetail ?? string.Empty).Trim();
        var marqueePrefix = HomeSnapshotPreviewCopyPresenter.MarqueePrefix;
        // Only a leading prefix is removed, then the remainder is trimmed again, so a detail that
        // is just the prefix becomes empty.
        return normalized.StartsWith(marqueePrefix, StringComparison.Ordinal)
            ? normalized[marqueePrefix.Length..].Trim()
            : normalized;
    }

}
