/*
 * Classifies how a portfolio diagnosis changed between two adjacent snapshots, and formats the
 * score-change text. Compare returns NoBaseline when there is no previous snapshot. Otherwise it
 * decides by health score and only falls back to alert count on a tie, where fewer alerts counts
 * as improved and missing Metrics counts as zero alerts. FormatDelta stands apart from Compare and
 * takes a delta the caller has already computed.
 */
using System.Globalization;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>组合诊断趋势方向。</summary>
public enum DiagnosisTrendDirection
{
    /// <summary>尚无上一份快照，无法比较。</summary>
    NoBaseline,
    /// <summary>健康分上升。</summary>
    Improved,
    /// <summary>健康分下降。</summary>
    Worsened,
    /// <summary>健康分持平。</summary>
    Flat
}

/// <summary>组合诊断相邻快照趋势规则。</summary>
public static class DiagnosisTrendPresenter
{
    /// <summary>比较当前与上一份快照；以健康分为主，同分时比较告警条数。</summary>
    public static DiagnosisTrendDirection Compare(
        AccountDiagnosisSnapshot current,
        AccountDiagnosisSnapshot? previous)
    {
        // The current snapshot is required; only the previous one may be absent.
        ArgumentNullException.ThrowIfNull(current);
        if (previous is null)
        {
            return DiagnosisTrendDirection.NoBaseline;
        }

        int delta = current.HealthScore - previous.HealthScore;
        if (delta > 0)
        {
            return DiagnosisTrendDirection.Improved;
        }

        if (delta < 0)
        {
            return DiagnosisTrendDirection.Worsened;
        }

        // Tie-break on alerts; e.g. both scores 80 with current 2 alerts versus previous 3 gives
        // Improved.
        int currentAlerts = current.Metrics?.AlertCount ?? 0;
        int previousAlerts = previous.Metrics?.AlertCount ?? 0;
        if (currentAlerts < previousAlerts)
        {
            return DiagnosisTrendDirection.Improved;
        }

        if (currentAlerts > previousAlerts)
        {
            return DiagnosisTrendDirection.Worsened;
        }

        return DiagnosisTrendDirection.Flat;
    }

    /// <summary>“较上次”分数增量文案。</summary>
    public static string FormatDelta(int delta)
    {
        // Positive values get an explicit plus sign, negatives already carry a minus from
        // ToString, and zero becomes the flat text; invariant culture keeps the digits independent
        // of locale.
        return delta switch
        {
            > 0 => "+" + delta.ToString(CultureInfo.InvariantCulture),
            < 0 => delta.ToString(CultureInfo.InvariantCulture),
            _ => "持平"
        };
    }
}
