/*
 * Turns rank text of the form "order/total" into one of five colour entries, chosen by which fifth
 * of the ranking the order falls in.
 */
using System;
using System.Globalization;

namespace Mivarel.Presentation
{
    public static class BoardPaintRankColorPresenter
    {
        private static readonly (byte R, byte G, byte B)[] RankColors =
        {
            (255, 0, 0),
            (255, 140, 0),
            (255, 255, 0),
            (154, 205, 50),
            (0, 255, 0),
        };

        public static bool TryResolveRankColor(string text, out byte r, out byte g, out byte b)
        {
            r = 0;
            g = 0;
            b = 0;
            if (!TryParseRankFraction(text, out int order, out int total))
            {
                return false;
            }

            // For example, 1/10 gives index 0, and 10/10 gives 0.9 / 0.2 = 4.5, truncated to 4. An
            // order above the total, such as 15/10, gives 7 and is clamped to the last entry.
            int idx = (int)((order - 1.0) / total / 0.2);
            if (idx < 0)
            {
                idx = 0;
            }

            if (idx > RankColors.Length - 1)
            {
                idx = RankColors.Length - 1;
            }

            (r, g, b) = RankColors[idx];
            return true;
        }

        public static bool TryParseRankFraction(string text, out int order, out int total)
        {
            order = 0;
            total = 0;
            if (string.IsNullOrWhiteSpace(text) || text == "---")
            {
                return false;
            }

            // Only the first space-separated token is parsed, so trailing text is ignored.
            // "12/340" yields order 12 and total 340, and both must be positive.
            string[] parts = text.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)[0].Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                return false;
            }

            return int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out order)
                && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out total)
                && order > 0
                && total > 0;
        }
    }
}
