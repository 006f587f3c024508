/*
 * Decides whether a requested yyyyMMdd window, clipped to the range the manifest covers, has holes
 * in the local trade-date calendar wide enough to call for a remote fill of the near window. The
 * public method clips the window, filters and dedupes the local days, then checks the leading
 * edge, the trailing edge and every adjacent pair through CountSpanDays, which parses dates with
 * TryYmdToDate and yields 0 for unparsable or reversed pairs.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 判断公开分片缺口是否与当前请求窗口相交，以及当日历史曲线是否因挖空需近端窗口补缺。
/// </summary>
public static class FundDetailHistManifestGapPresenter {
	/// <summary>
	/// 相邻本地交易日日历跨度超过此天数时，视为曲线中间挖空。
	/// </summary>
	public const int MaxAdjacentGapCalendarDays = 45;

	/// <summary>
	/// 在请求闭区间与已缓存日历交集上，若存在相邻本地交易日跨度超过 <paramref name="maxAdjacentGapCalendarDays"/>，
	/// 或交集首尾与请求边界存在超阈值空洞，则需扩窗补缺。
	/// </summary>
	public static bool NeedsNearWindowRemoteFill(
		int requestedFromYmd,
		int requestedToYmd,
		IReadOnlyList<int> localTradeDatesAsc,
		int manifestMinYmd,
		int manifestMaxYmd,
		int maxAdjacentGapCalendarDays = MaxAdjacentGapCalendarDays) {
		// A malformed or reversed request asks for no fill instead of throwing.
		if (requestedFromYmd <= 0 || requestedToYmd <= 0 || requestedFromYmd > requestedToYmd) {
			return false;
		}

		// A zero or negative threshold would flag every gap, so it falls back to 45.
		if (maxAdjacentGapCalendarDays < 1) {
			maxAdjacentGapCalendarDays = MaxAdjacentGapCalendarDays;
		}

		// Manifest bounds below 19900101 are treated as unknown; otherwise they narrow the window,
		// e.g. request 20240101..20241231 with manifest 20240301..20250101 gives
		// 20240301..20241231.
		var overlapFrom = requestedFromYmd;
		if (manifestMinYmd >= 19900101 && manifestMinYmd > overlapFrom) {
			overlapFrom = manifestMinYmd;
		}

		var overlapTo = requestedToYmd;
		if (manifestMaxYmd >= 19900101 && manifestMaxYmd < overlapTo) {
			overlapTo = manifestMaxYmd;
		}

		if (overlapFrom > overlapTo) {
			return false;
		}

		var local = new List<int>();
		if (localTradeDatesAsc != null) {
			foreach (var day in localTradeDatesAsc) {
				if (day < overlapFrom || day > overlapTo) {
					continue;
				}

				// Dedupe compares only with the last kept day, so it relies on the ascending input
				// order.
				if (local.Count == 0 || local[^1] != day) {
					local.Add(day);
				}
			}
		}

		// An overlap with no cached day at all is one whole hole.
		if (local.Count == 0) {
			return true;
		}

		// Edge holes count too, e.g. overlap starting 20240101 with the first local day 20240301
		// spans 60 days, which exceeds 45.
		if (CountSpanDays(overlapFrom, local[0]) > maxAdjacentGapCalendarDays) {
			return true;
		}

		if (CountSpanDays(local[^1], overlapTo) > maxAdjacentGapCalendarDays) {
			return true;
		}

		for (var i = 1; i < local.Count; i++) {
			if (CountSpanDays(local[i - 1], local[i]) > maxAdjacentGapCalendarDays) {
				return true;
			}
		}

		return false;
	}

	static int CountSpanDays(int fromYmd, int toYmd) {
		if (!TryYmdToDate(fromYmd, out var from) || !TryYmdToDate(toYmd, out var to) || from > to) {
			return 0;
		}

		// Dates carry no time part, so the floor is an exact whole-day count.
		return (int)Math.Floor((to - from).TotalDays);
	}

	static bool TryYmdToDate(int ymd, out DateTime date) {
		date = default;
		if (ymd < 19900101) {
			return false;
		}

		// For example, 20240229 splits into 2024, 2 and 29; an impossible month or day throws and
		// is reported as false.
		var y = ymd / 10000;
		var m = ymd / 100 % 100;
		var d = ymd % 100;
		try {
			date = new DateTime(y, m, d);
			return true;
		} catch (ArgumentOutOfRangeException) {
			return false;
		}
	}
}
