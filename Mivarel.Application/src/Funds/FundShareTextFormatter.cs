/*
 * Formats a share count in units of 100,000,000 (亿) with two decimals, using the invariant
 * culture.
 */
using System.Globalization;

namespace Mivarel.Application.Funds;

public static class FundShareTextFormatter
{
	public static string FormatShareYi(double? share)
	{
		if (!share.HasValue || share.Value <= 0d)
		return "---";

		// Example: 250000000 divided by 100000000 gives "2.50亿".
		return (share.Value / 100_000_000d).ToString("0.00", CultureInfo.InvariantCulture) + "亿";
	}
}
