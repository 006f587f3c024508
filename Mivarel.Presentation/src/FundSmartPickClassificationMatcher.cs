/*
 * Decides whether a fund row passes the investment-style, tracked-index and theme filters, which
 * are chosen by catalog id. Each filter treats a blank, "all" or unknown id as no restriction. It
 * then asks the optional lookup about each of the row's normalized codes, and finally falls back
 * to substring tests of the fund name against the option's label and hints. A lookup hit can only
 * admit a row; a miss never rejects it, because the name test still runs. MatchesOptionForCatalog
 * does the same for a single code and an option that is already resolved.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation
{
    /// <summary>
    /// 风格/跟踪指数/主题匹配：分类库优先，否则按名称关键词兜底。
    /// </summary>
    public static class FundSmartPickClassificationMatcher
    {
        public static bool MatchesInvestStyle(
            FundRatingRow row,
            string investStyleId,
            IFundSmartPickClassificationLookup lookup = null)
        {
            // An id not found in the catalog returns true just like "all", so an id such as
            // "style-foo" leaves every row in.
            if (FundSmartPickClassificationCatalog.IsAllOrEmpty(investStyleId)
                || !FundSmartPickClassificationCatalog.TryGetInvestStyle(investStyleId, out var option))
            {
                return true;
            }

            if (lookup != null)
            {
                foreach (var code in EnumerateCodes(row))
                {
                    // A code has one style value: the lookup yields a single style id, which must
                    // equal the requested id exactly, whereas index and theme membership below is
                    // asked as yes or no for each id.
                    if (lookup.TryGetInvestStyleId(code, out var sid)
                        && string.Equals(sid, investStyleId, StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
            }

            // Reached when there is no lookup or no code matched; a row with an empty name fails
            // here.
            return MatchesNameHints(row.FundName, option);
        }

        public static bool MatchesTrackedIndex(
            FundRatingRow row,
            string trackedIndexId,
            IFundSmartPickClassificationLookup lookup = null)
        {
            if (FundSmartPickClassificationCatalog.IsAllOrEmpty(trackedIndexId)
                || !FundSmartPickClassificationCatalog.TryGetTrackedIndex(trackedIndexId, out var option))
            {
                return true;
            }

            if (lookup != null)
            {
                foreach (var code in EnumerateCodes(row))
                {
                    if (lookup.IsInTrackedIndex(code, trackedIndexId))
                    {
                        return true;
                    }
                }
            }

            return MatchesNameHints(row.FundName, option);
        }

        public static bool MatchesSectorTheme(
            FundRatingRow row,
            string sectorThemeId,
            IFundSmartPickClassificationLookup lookup = null)
        {
            if (FundSmartPickClassificationCatalog.IsAllOrEmpty(sectorThemeId)
                || !FundSmartPickClassificationCatalog.TryGetSectorTheme(sectorThemeId, out var option))
            {
                return true;
            }

            if (lookup != null)
            {
                foreach (var code in EnumerateCodes(row))
                {
                    if (lookup.IsInSectorTheme(code, sectorThemeId))
                    {
                        return true;
                    }
                }
            }

            return MatchesNameHints(row.FundName, option);
        }

        /// <summary>
        /// Takes the option itself rather than an id, so there is no "all" check; isSectorTheme
        /// false means tracked index, and this method never checks investment styles by code.
        /// </summary>
        public static bool MatchesOptionForCatalog(
            string fundName,
            string fundCode,
            FundSmartPickClassificationOption option,
            IFundSmartPickClassificationLookup lookup,
            bool isSectorTheme)
        {
            if (lookup != null && !string.IsNullOrWhiteSpace(fundCode))
            {
                var code = NormalizeCatalogCode(fundCode);
                // A code that normalizes to empty skips the lookup and goes straight to the name
                // test.
                if (code.Length > 0)
                {
                    if (isSectorTheme && lookup.IsInSectorTheme(code, option.Id))
                    {
                        return true;
                    }

                    if (!isSectorTheme && lookup.IsInTrackedIndex(code, option.Id))
                    {
                        return true;
                    }
                }
            }

            return MatchesOptionByName(fundName, option);
        }

        public static bool MatchesOptionByName(string fundName, FundSmartPickClassificationOption option)
        {
            return MatchesNameHints(fundName, option);
        }

        private static string NormalizeCatalogCode(string code)
        {
            return FundCodeNormalizer.NormalizeSixDigit(code);
        }

        /// <summary>
        /// A null or empty name never matches, even though the label could be non-empty. Both label
        /// and keywords use case-insensitive substring search, so "mivarel" in a name matches the "MIVAREL"
        /// keywords.
        /// </summary>
        private static bool MatchesNameHints(string fundName, FundSmartPickClassificationOption option)
        {
            var name = fundName ?? string.Empty;
            if (name.Length == 0)
            {
                return false;
            }

            if (name.Contains(option.Label, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            foreach (var hint in option.NameHints)
            {
                // Empty hints are skipped, because every string contains the empty string and
                // would match any name.
                if (hint.Length > 0 && name.Contains(hint, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Yields up to two normalized codes, primary first; FundCode is skipped when it is empty
        /// or equals the primary after normalization, so the lookup is never asked twice about one
        /// code.
        /// </summary>
        private static IEnumerable<string> EnumerateCodes(FundRatingRow row)
        {
            var primary = Normalize(row.PrimaryFundCode);
            if (primary.Length > 0)
            {
                yield return primary;
            }

            var fundCode = Normalize(row.FundCode);
            if (fundCode.Length > 0 && !string.Equals(fundCode, primary, StringComparison.Ordinal))
            {
                yield return fundCode;
            }
        }

        private static string Normalize(string code)
        {
            return FundCodeNormalizer.NormalizeSixDigit(code);
        }
    }
}
