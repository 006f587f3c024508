/*
 * Decides whether snapshot compare enrichment should be suppressed because the board's newest
 * trading date lags the snapshot's as-of date. EvaluateFromLatestDateTexts reduces the board date
 * texts to their maximum parsed date and hands it to Evaluate. Evaluate parses the snapshot text
 * and compares the two dates. Only a strictly earlier board date suppresses enrichment and
 * produces a warning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 보드 최신 거래일이 스냅샷 기준일보다 이르면 스냅샷 비교 보강을 억제하고 경고 문구를 만든다.
/// </summary>
public static class Snapshot2BoardStaleGatePresenter
{
    public readonly record struct Decision(
        bool ShouldSuppressCompareEnrich,
        DateOnly? BoardMaxLatestDate,
        DateOnly? SnapshotAsOfDate,
        string? WarningText);

    public static Decision Evaluate(DateOnly? boardMaxLatestDate, string? snapshotAsOfText)
    {
        if (boardMaxLatestDate is null)
            return new Decision(false, null, null, null);

        // An unparseable snapshot text never suppresses, but the board date is still reported so
        // callers can show it.
        if (!NavBinLocalStalenessPresenter.TryParseBoardLatestDate(snapshotAsOfText, out var snapshotDate))
            return new Decision(false, boardMaxLatestDate, null, null);

        // Equal dates count as current, so a board that reaches the snapshot day passes without a
        // warning.
        if (boardMaxLatestDate.Value >= snapshotDate)
            return new Decision(false, boardMaxLatestDate, snapshotDate, null);

        var warning = Snapshot2BoardStaleGateCopyPresenter.FormatBoardLagWarning(
            boardMaxLatestDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
            snapshotDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        return new Decision(true, boardMaxLatestDate, snapshotDate, warning);
    }

    public static Decision EvaluateFromLatestDateTexts(
        IEnumerable<string?> boardLatestDateTexts,
        string? snapshotAsOfText) =>
        Evaluate(
            NavBinLocalStalenessPresenter.TryGetMaxLatestDate(boardLatestDateTexts),
            snapshotAsOfText);
}
