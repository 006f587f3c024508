/*
 * Computes a fund's adjusted-NAV return over a date interval and tests it against preset buckets
 * or a manual percent range. TryComputeReturnFromHistory orders the two dates, asks FindAdjNavAsOf
 * for the last positive adjusted NAV on or before each one, and passes the pair to
 * TryComputeReturn, which yields a fraction. The bucket matcher, range matcher and formatter all
 * take that fraction, and ToYyyymmdd builds the integer dates the history lookup compares against.
 * No state is shared.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 九、选基复权区间涨幅计算与分档。
/// </summary>
public static class FundSmartPickIntervalReturnPresenter
{
	/// <summary>
	/// 根据复权净值快照计算区间涨幅；任一端缺失返回 null。
	/// </summary>
	public static double? TryComputeReturn(long? adjStartScaled, long? adjEndScaled)
	{
		// Both snapshots must be positive; null, zero or negative gives null, which also keeps the
		// division below from dividing by zero.
		if (adjStartScaled is not > 0 || adjEndScaled is not > 0)
		{
			return null;
		}

		var start = (double)adjStartScaled.Value;
		var end = (double)adjEndScaled.Value;
		// The result is a fraction, not a percent: start 1,000,000 and end 1,250,000 give 0.25,
		// and the common scale of the integers cancels out.
		return end / start - 1.0;
	}

	/// <summary>
	/// 从历史序列按自然日 YYYYMMDD 取区间起止复权净值并计算涨幅。
	/// </summary>
	public static double? TryComputeReturnFromHistory(
		IReadOnlyList<FundNavHistoryRow> rows,
		int startYyyymmdd,
		int endYyyymmdd)
	{
		if (rows.Count == 0 || startYyyymmdd < 19000101 || endYyyymmdd < 19000101)
		{
			return null;
		}

		// Reversed bounds are swapped rather than rejected, so 20240601 to 20240101 measures the
		// same span as the forward order.
		if (startYyyymmdd > endYyyymmdd)
		{
			(startYyyymmdd, endYyyymmdd) = (endYyyymmdd, startYyyymmdd);
		}

		var start = FindAdjNavAsOf(rows, startYyyymmdd);
		var end = FindAdjNavAsOf(rows, endYyyymmdd);
		return TryComputeReturn(start, end);
	}

	/// <summary>
	/// 取 trade_date 小于等于 asOf 的最近一条有效复权净值。
	/// </summary>
	public static long? FindAdjNavAsOf(IReadOnlyList<FundNavHistoryRow> rows, int asOfYyyymmdd)
	{
		long? best = null;
		var bestDate = int.MinValue;
		for (var i = 0; i < rows.Count; i++)
		{
			var row = rows[i];
			// Rows are scanned without assuming any sort order. Rows dated after asOf or with a
			// non-positive AdjNav are skipped. Because bestDate is compared with >=, a later row
			// in the list with the same date wins. If no row qualifies, the result is null.
			if (row.TradeDate <= asOfYyyymmdd &&
				row.AdjNav is > 0 &&
				row.TradeDate >= bestDate)
			{
				bestDate = row.TradeDate;
				best = row.AdjNav;
			}
		}

		return best;
	}

	public static string FormatIntervalReturn(double? returnFraction) =>
		FundRatingColumnCatalog.FormatPercent(returnFraction, includePlusSign: true);

	public static bool MatchesReturnBucket(double? returnFraction, FundSmartPickReturnBucket bucket)
	{
		if (bucket == FundSmartPickReturnBucket.All)
		{
			return true;
		}

		// Every bucket other than All needs a finite value, so a missing return is filtered out.
		if (returnFraction is null || double.IsNaN(returnFraction.Value) || double.IsInfinity(returnFraction.Value))
		{
			return false;
		}

		var value = returnFraction.Value;
		// Lower bounds are inclusive and upper bounds are exclusive, so 0.5 lands in From50To100
		// and exactly 0 lands in From0To20; Custom lets every value through.
		return bucket switch
		{
			FundSmartPickReturnBucket.Ge100 => value >= 1.0,
			FundSmartPickReturnBucket.From50To100 => value >= 0.5 && value < 1.0,
			FundSmartPickReturnBucket.From20To50 => value >= 0.2 && value < 0.5,
			FundSmartPickReturnBucket.From0To20 => value >= 0.0 && value < 0.2,
			FundSmartPickReturnBucket.Lt0 => value < 0.0,
			FundSmartPickReturnBucket.Custom => true,
			_ => true,
		};
	}

	/// <summary>手工区间匹配；min/max 为收益百分点（如 10 表示 10%），null 不限制。</summary>
	public static bool MatchesReturnRange(double? returnFraction, double? minPercent, double? maxPercent)
	{
		if (minPercent is null && maxPercent is null)
		{
			return true;
		}

		if (returnFraction is null || double.IsNaN(returnFraction.Value) || double.IsInfinity(returnFraction.Value))
		{
			return false;
		}

		// The fraction becomes percentage points before the inclusive comparisons: 0.123 becomes
		// 12.3, which passes min 10 and fails max 12.
		var percent = returnFraction.Value * 100.0;
		if (minPercent.HasValue && percent < minPercent.Value)
		{
			return false;
		}

		if (maxPercent.HasValue && percent > maxPercent.Value)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// For example, 2024-03-05 becomes 20240305, the form FindAdjNavAsOf compares with TradeDate.
	/// </summary>
	public static int ToYyyymmdd(DateOnly date) =>
		date.Year * 10000 + date.Month * 100 + date.Day;
}
