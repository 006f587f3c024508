/*
 * Turns a fund's company profile snapshot and detail state into one visual record for the company
 * analysis panel. Build works out the company name and the current fund code, then gets dimension
 * bars from FundDetailRatingVisualBuilder. From these it derives dimension cards, a strengths and
 * weaknesses summary, capped related-fund, manager and event lists, count labels, a star string, a
 * subtitle and hero metric tiles. The helpers accept a null profile or missing fields and put in
 * placeholder text from FundDetailCompanyAnalysisCopyPresenter or empty collections. The summary
 * reads the strongest and weakest flags set while the cards are built, so the cards must be built
 * first.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailCompanyAnalysisPresenter
{
    /// <summary>
    /// Caps how many related-fund rows are turned into visuals, and rows past the 80th are dropped.
    /// When ActiveProducts is missing, the managed-products label still counts every row.
    /// </summary>
    public const int RelatedFundsFirstPaintCap = 80;

    /// <summary>
    /// Applies to the related-manager and major-event lists. It is a separate constant, so changing
    /// it leaves the fund cap alone.
    /// </summary>
    public const int RelatedListFirstPaintCap = 80;
    /// <summary>
    /// state is only read through null checks, so a null state with a profile still yields a full
    /// visual. currentFundCode takes precedence over state.CodeText when marking the current fund.
    /// </summary>
    public static FundDetailCompanyAnalysisVisual Build(
        FundDetailState state,
        FundCompanyProfileSnapshot? profile = null,
        string? currentFundCode = null)
    {
        // The company name prefers the profile's OrgName. The state's CompanyText is only used
        // when OrgName is blank.
        var companyCode = profile?.OrgName
            ?? string.Empty;
        if (string.IsNullOrWhiteSpace(companyCode) && state is not null)
        {
            companyCode = state.CompanyText;
        }

        // A blank name and the EmptyText placeholder both become the generic FundCompany text. Any
        // other name is trimmed.
        companyCode = string.IsNullOrWhiteSpace(companyCode) || companyCode == FundDetailCompanyAnalysisCopyPresenter.EmptyText
            ? FundDetailCompanyAnalysisCopyPresenter.FundCompany
            : companyCode.Trim();

        // When neither source has a code, the result is empty and no related fund is marked
        // current.
        var fundCode = !string.IsNullOrWhiteSpace(currentFundCode)
            ? currentFundCode.Trim()
            : state?.CodeText?.Trim() ?? string.Empty;
        // Bars are requested even when the quality profile is null. BuildDimensionCards returns no
        // cards for an empty bar list.
        var bars = FundDetailRatingVisualBuilder.BuildCompanyDimensionBars(profile?.QualityProfile);
        var dimensions = BuildDimensionCards(bars);
        // This must follow BuildDimensionCards, because the summary reads the IsStrongest and
        // IsWeakest flags set there.
        var summary = BuildDimensionSummary(dimensions);
        var relatedFunds = BuildRelatedFunds(profile?.RelatedFunds, fundCode);
        var relatedManagers = BuildRelatedManagers(profile?.RelatedManagers);
        var majorEvents = BuildMajorEvents(profile?.MajorEvents);
        var quality = profile?.QualityProfile;
        // Uses a positive ActiveProducts if there is one, otherwise the uncapped related-fund row
        // count. Math.Round uses banker's rounding here, so 12.5 gives 12 and 13.5 gives 14. With
        // no ActiveProducts, 150 related rows give 150 even though only 80 are shown.
        var productCount = (int)Math.Round(quality?.ActiveProducts is > 0 ? quality.ActiveProducts.Value : profile?.RelatedFunds?.Count ?? 0);
        var managerCount = profile?.RelatedManagers?.Count ?? 0;
        var eventCount = profile?.MajorEvents?.Count ?? 0;
        // A zero count shows the plain section label, and a positive count uses the formatted
        // label with the number.
        var managedProducts = productCount <= 0
            ? FundDetailCompanyAnalysisCopyPresenter.ManagedProducts
            : FundDetailCompanyAnalysisCopyPresenter.FormatManagedProductsCount(productCount);
        var currentManagers = managerCount <= 0
            ? FundDetailCompanyAnalysisCopyPresenter.CurrentManagers
            : FundDetailCompanyAnalysisCopyPresenter.FormatManagersCount(managerCount);
        var eventLabel = eventCount <= 0
            ? FundDetailCompanyAnalysisCopyPresenter.Events
            : FundDetailCompanyAnalysisCopyPresenter.FormatEventsCount(eventCount);

        var star = FormatStar(quality?.CompositeStar);
        var subtitle = BuildHeroSubtitle(profile, quality);
        var profileMetrics = BuildHeroMetrics(profile, quality);
        return new(
            companyCode,
            bars,
            dimensions,
            summary,
            relatedFunds,
            relatedManagers,
            managedProducts,
            currentManagers,
            profileMetrics,
            star,
            subtitle,
            majorEvents,
            eventLabel);
    }

    /// <summary>
    /// Cards keep the input bar order. Ranking is used only to find the highest and lowest scored
    /// percents.
    /// </summary>
    private static IReadOnlyList<FundDetailCompanyDimensionVisual> BuildDimensionCards(
        IReadOnlyList<FundDetailRadarBarVisual> bars)
    {
        if (bars.Count == 0)
        {
            return [];
        }

        // A bar counts as scored when its Percent is positive or its Caption is not EmptyText.
        // Unscored bars stay out of the ranking but still get cards.
        var ranked = bars
            .Where(bar => bar.Percent > 0 || bar.Caption != FundDetailCompanyAnalysisCopyPresenter.EmptyText)
            .OrderByDescending(bar => bar.Percent)
            .ToList();
        // Example: scored percents 85, 70, 85 and 40 give top 85 and bottom 40, so both 85 cards
        // are strongest and the 40 card is weakest.
        var topPercent = ranked.Count > 0 ? ranked[0].Percent : 0;
        var bottomPercent = ranked.Count > 0 ? ranked[^1].Percent : 0;
        return bars
            .Select(bar =>
            {
                // Only the tier's Text reaches the card, and the thresholds live in ResolveTier.
                var tier = ResolveTier(bar.Percent);
                // The flags need at least two scored bars and compare within 0.01, so cards that
                // all share one percent are each both strongest and weakest. The flags are tested
                // on every bar, so an unscored bar whose Percent equals the bottom also gets
                // IsWeakest.
                return new FundDetailCompanyDimensionVisual(
                    bar.Label,
                    ResolveShortLabel(bar.Label),
                    ResolveDimensionHint(bar.Label),
                    ResolveDimensionIcon(bar.Label),
                    bar.Percent,
                    bar.Caption,
                    tier.Text,
                    IsStrongest: ranked.Count > 1 && Math.Abs(bar.Percent - topPercent) < 0.01,
                    IsWeakest: ranked.Count > 1 && Math.Abs(bar.Percent - bottomPercent) < 0.01);
            })
            .ToList();
    }

    /// <summary>
    /// Returns an empty string when no card is scored. Otherwise it joins the strengths text and
    /// then the weaknesses text with " · ".
    /// </summary>
    private static string BuildDimensionSummary(
        IReadOnlyList<FundDetailCompanyDimensionVisual> cards)
    {
        // Repeats the scored test on Percent and ScoreText, which carries the bar Caption, so
        // flagged unscored cards are left out of the text.
        var scored = cards
            .Where(card => card.Percent > 0 || card.ScoreText != FundDetailCompanyAnalysisCopyPresenter.EmptyText)
            .ToList();
        if (scored.Count == 0)
        {
            return string.Empty;
        }

        var strengths = scored
            .Where(card => card.IsStrongest)
            .Select(card => card.Label)
            .Distinct()
            .ToList();
        var weaknesses = scored
            .Where(card => card.IsWeakest)
            .Select(card => card.Label)
            .Distinct()
            .ToList();

        var parts = new List<string>();
        if (strengths.Count > 0)
        {
            parts.Add(FundDetailCompanyAnalysisCopyPresenter.FormatStrengths(strengths));
        }

        // Weaknesses are dropped when they list the same labels in the same order as strengths.
        // For example, two cards both at 60 are each strongest and weakest and would otherwise be
        // named twice.
        if (weaknesses.Count > 0 && !weaknesses.SequenceEqual(strengths))
        {
            parts.Add(FundDetailCompanyAnalysisCopyPresenter.FormatWeaknesses(weaknesses));
        }

        return parts.Count == 0
            ? string.Empty
            : string.Join(" · ", parts);
    }

    /// <summary>
    /// Lower bounds are inclusive: 80 is excellent, 79.99 and 60 are good, 40 is fair and 39.9 is
    /// weak. The second element is a fixed tag next to the copy text.
    /// </summary>
    private static (string Text, string Tag) ResolveTier(double percent)
    {
        if (percent >= 80)
        {
            return (FundDetailCompanyAnalysisCopyPresenter.GradeExcellent, "excellent");
        }

        if (percent >= 60)
        {
            return (FundDetailCompanyAnalysisCopyPresenter.GradeGood, "good");
        }

        if (percent >= 40)
        {
            return (FundDetailCompanyAnalysisCopyPresenter.GradeMedium, "fair");
        }

        return (FundDetailCompanyAnalysisCopyPresenter.GradeImprove, "weak");
    }

    /// <summary>
    /// Only the line-balance and team-stability labels get shorter forms, and any other label is
    /// returned unchanged.
    /// </summary>
    private static string ResolveShortLabel(string label)
    {
        if (label == FundDetailCompanyAnalysisCopyPresenter.LineBalance)
        {
            return FundDetailCompanyAnalysisCopyPresenter.Balanced;
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.TeamStability)
        {
            return FundDetailCompanyAnalysisCopyPresenter.Stable;
        }

        return label;
    }

    /// <summary>
    /// Labels are matched by exact string equality with the copy presenter's texts. A label that
    /// matches none of them gets the generic composite-dimension hint.
    /// </summary>
    private static string ResolveDimensionHint(string label)
    {
        if (label == FundDetailCompanyAnalysisCopyPresenter.Product)
        {
            return FundDetailCompanyAnalysisCopyPresenter.ProductLineQuality;
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.Manager)
        {
            return FundDetailCompanyAnalysisCopyPresenter.ManagerTeamStars;
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.Coverage)
        {
            return FundDetailCompanyAnalysisCopyPresenter.BusinessCoverage;
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.LineBalance)
        {
            return FundDetailCompanyAnalysisCopyPresenter.TypeBalance;
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.TeamStability)
        {
            return FundDetailCompanyAnalysisCopyPresenter.KeyStaffRetain;
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.RiskControl)
        {
            return FundDetailCompanyAnalysisCopyPresenter.ComplianceRisk;
        }

        return FundDetailCompanyAnalysisCopyPresenter.CompositeDimScore;
    }

    /// <summary>
    /// Returns a one-character icon string for each dimension label. An unmatched label gets the
    /// same character as LineBalance.
    /// </summary>
    private static string ResolveDimensionIcon(string label)
    {
        if (label == FundDetailCompanyAnalysisCopyPresenter.Product)
        {
            return "\uE719";
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.Manager)
        {
            return "\uE77B";
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.Coverage)
        {
            return "\uE774";
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.LineBalance)
        {
            return "\uE9D9";
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.TeamStability)
        {
            return "\uE716";
        }

        if (label == FundDetailCompanyAnalysisCopyPresenter.RiskControl)
        {
            return "\uE72E";
        }

        return "\uE9D9";
    }

    /// <summary>
    /// The establish date comes before the as-of date. Each part is skipped when blank, and an
    /// empty string results when both are.
    /// </summary>
    private static string BuildHeroSubtitle(
        FundCompanyProfileSnapshot? profile,
        FundCompanyQualityProfileSnapshot? quality)
    {
        var parts = new List<string>();
        if (!string.IsNullOrWhiteSpace(profile?.EstablishDate))
        {
            parts.Add(FundDetailCompanyAnalysisCopyPresenter.FormatEstablish(profile.EstablishDate.Trim()));
        }

        if (!string.IsNullOrWhiteSpace(quality?.AsOfDate))
        {
            parts.Add(FundDetailCompanyAnalysisCopyPresenter.FormatAsOf(quality.AsOfDate.Trim()));
        }

        return parts.Count == 0
            ? string.Empty
            : string.Join(" · ", parts);
    }

    /// <summary>
    /// Builds up to four tiles in a fixed order: AUM, managed products, composite score and staff
    /// count. A tile is skipped when its source value is missing.
    /// </summary>
    private static IReadOnlyList<FundDetailHoldingsMetricTile> BuildHeroMetrics(
        FundCompanyProfileSnapshot? profile,
        FundCompanyQualityProfileSnapshot? quality)
    {
        var metrics = new List<FundDetailHoldingsMetricTile>(4);
        var aum = FormatAum(quality?.AumYi, quality?.AumTier);
        if (!string.IsNullOrWhiteSpace(aum))
        {
            metrics.Add(new(FundDetailCompanyAnalysisCopyPresenter.Aum, aum));
        }

        // Unlike the header count, a zero or negative ActiveProducts still produces a tile,
        // because FormatCount returns digits for any non-null value.
        var products = FormatCount(quality?.ActiveProducts);
        if (!string.IsNullOrWhiteSpace(products))
        {
            metrics.Add(new(FundDetailCompanyAnalysisCopyPresenter.ManagedProducts, FundDetailCompanyAnalysisCopyPresenter.FormatCountOnly(products)));
        }

        var score = FormatScore(quality?.CompositeScore);
        if (!string.IsNullOrWhiteSpace(score))
        {
            metrics.Add(new(FundDetailCompanyAnalysisCopyPresenter.CompositeScore, score));
        }

        // The staff count appears only when EmployeeCount is positive.
        if (profile?.EmployeeCount is > 0)
        {
            metrics.Add(new(FundDetailCompanyAnalysisCopyPresenter.StaffCount, profile.EmployeeCount.Value.ToString()));
        }

        return metrics;
    }

    /// <summary>
    /// At most RelatedFundsFirstPaintCap rows are converted, in input order.
    /// </summary>
    private static IReadOnlyList<FundDetailCompanyRelatedFundVisual> BuildRelatedFunds(
        IReadOnlyList<FundCompanyRelatedFundRow>? rows,
        string currentFundCode)
    {
        if (rows is null || rows.Count == 0)
        {
            return [];
        }

        return rows
            .Take(RelatedFundsFirstPaintCap)
            .Select(row =>
            {
                var code = string.IsNullOrWhiteSpace(row.FundCode) ? FundDetailCompanyAnalysisCopyPresenter.EmptyText : row.FundCode.Trim();
                // Without a PrimaryFundCode, the first '/'-separated segment of the code is used,
                // so "000001/000002" yields "000001". A blank code becomes EmptyText, and
                // EmptyText then becomes the primary code.
                var primaryCode = string.IsNullOrWhiteSpace(row.PrimaryFundCode)
                    ? code.Split('/')[0].Trim()
                    : row.PrimaryFundCode.Trim();
                var isCurrent = IsCurrentRelatedFund(currentFundCode, code, primaryCode);
                return new FundDetailCompanyRelatedFundVisual(
                    code,
                    string.IsNullOrWhiteSpace(row.FundName) ? FundDetailCompanyAnalysisCopyPresenter.EmptyText : row.FundName.Trim(),
                    string.IsNullOrWhiteSpace(row.FundType) ? FundDetailCompanyAnalysisCopyPresenter.EmptyText : row.FundType.Trim(),
                    FundRatingColumnCatalog.FormatStarGlyphs(row.Star, row.IsPassive, row.TrackingGrade),
                    row.ResolvedFundTypeTags,
                    isCurrent,
                    primaryCode);
            })
            .ToList();
    }

    /// <summary>
    /// Matches ignoring case, first on the primary code and then on any '/'-separated segment of
    /// the full code. With current "000002" and code "000001/000002", the second segment matches. A
    /// blank current code never matches.
    /// </summary>
    private static bool IsCurrentRelatedFund(string currentFundCode, string fundCode, string primaryCode)
    {
        if (string.IsNullOrWhiteSpace(currentFundCode))
        {
            return false;
        }

        if (string.Equals(primaryCode, currentFundCode, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return fundCode
            .Split('/')
            .Any(part => string.Equals(part.Trim(), currentFundCode, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Rows past RelatedListFirstPaintCap are dropped. A non-positive ActiveFundCount or MgrUid
    /// shows as EmptyText, while the raw MgrUid, even if null or zero, is still passed as the last
    /// field.
    /// </summary>
    private static IReadOnlyList<FundDetailCompanyRelatedManagerVisual> BuildRelatedManagers(
        IReadOnlyList<FundCompanyRelatedManagerRow>? rows)
    {
        if (rows is null || rows.Count == 0)
        {
            return [];
        }

        return rows
            .Take(RelatedListFirstPaintCap)
            .Select(row => new FundDetailCompanyRelatedManagerVisual(
                string.IsNullOrWhiteSpace(row.Name) ? FundDetailCompanyAnalysisCopyPresenter.EmptyText : row.Name.Trim(),
                FundRatingColumnCatalog.FormatStarGlyphs(row.Star, false, null),
                row.ActiveFundCount is > 0 ? FundDetailCompanyAnalysisCopyPresenter.FormatCountOnly(row.ActiveFundCount.Value) : FundDetailCompanyAnalysisCopyPresenter.EmptyText,
                row.MgrUid is > 0 ? row.MgrUid.Value.ToString() : FundDetailCompanyAnalysisCopyPresenter.EmptyText,
                row.MgrUid))
            .ToList();
    }

    /// <summary>
    /// Capped by RelatedListFirstPaintCap. Blank dates and titles become EmptyText, and a blank
    /// type becomes Other.
    /// </summary>
    private static IReadOnlyList<FundDetailCompanyMajorEventVisual> BuildMajorEvents(
        IReadOnlyList<FundCompanyMajorEventRow>? rows)
    {
        if (rows is null || rows.Count == 0)
        {
            return [];
        }

        return rows
            .Take(RelatedListFirstPaintCap)
            .Select(row =>
            {
                var date = string.IsNullOrWhiteSpace(row.EventDate)
                    ? FundDetailCompanyAnalysisCopyPresenter.EmptyText
                    : row.EventDate.Trim();
                var type = string.IsNullOrWhiteSpace(row.TypeLabel)
                    ? FundDetailCompanyAnalysisCopyPresenter.Other
                    : row.TypeLabel.Trim();
                var headline = string.IsNullOrWhiteSpace(row.Title)
                    ? FundDetailCompanyAnalysisCopyPresenter.EmptyText
                    : row.Title.Trim();
                // An explicit PolarityLabel takes precedence. Otherwise the label follows the sign
                // of Polarity, and zero gives Neutral.
                var polarity = string.IsNullOrWhiteSpace(row.PolarityLabel)
                    ? row.Polarity < 0
                        ? FundDetailCompanyAnalysisCopyPresenter.Negative
                        : row.Polarity > 0
                            ? FundDetailCompanyAnalysisCopyPresenter.Positive
                            : FundDetailCompanyAnalysisCopyPresenter.Neutral
                    : row.PolarityLabel.Trim();
                // A Neutral or empty polarity leaves the badge as the bare type. Any other
                // polarity is combined with the type through FormatTypePolarity.
                var badge = polarity == FundDetailCompanyAnalysisCopyPresenter.Neutral || polarity == ""
                    ? type
                    : FundDetailCompanyAnalysisCopyPresenter.FormatTypePolarity(type, polarity);
                // The color follows the sign of the numeric Polarity, so an explicit PolarityLabel
                // does not change it.
                var brushHex = ResolvePolarityBrushHex(row.Polarity);
                // A blank Url becomes an empty string rather than EmptyText.
                return new FundDetailCompanyMajorEventVisual(
                    date,
                    badge,
                    headline,
                    polarity,
                    brushHex,
                    string.IsNullOrWhiteSpace(row.Url) ? string.Empty : row.Url.Trim());
            })
            .ToList();
    }

    /// <summary>
    /// Returns one of three fixed ARGB hex strings, one each for negative, positive and zero
    /// polarity.
    /// </summary>
    private static string ResolvePolarityBrushHex(int polarity)
    {
        if (polarity < 0)
        {
            return "#FFE07070";
        }

        if (polarity > 0)
        {
            return "#FF6BCB77";
        }

        return "#FFA0A0A0";
    }

    /// <summary>
    /// Rounds half away from zero, so 3.5 gives four stars and 2.5 gives three, unlike the banker's
    /// rounding in Build. A null star gives an empty string.
    /// </summary>
    private static string FormatStar(double? star)
    {
        if (star is null)
        {
            return string.Empty;
        }

        return FundRatingColumnCatalog.FormatStarGlyphs(
            (int)Math.Round(star.Value, MidpointRounding.AwayFromZero),
            false,
            null);
    }

    /// <summary>
    /// Formats with two decimals, so 7.456 gives "7.46". It uses the current culture, so the
    /// decimal separator can vary.
    /// </summary>
    private static string FormatScore(double? score)
    {
        if (score is null)
        {
            return string.Empty;
        }

        return score.Value.ToString("0.00");
    }

    /// <summary>
    /// Formats with no decimals. Null gives an empty string, while 0 gives "0".
    /// </summary>
    private static string FormatCount(double? count)
    {
        if (count is null)
        {
            return string.Empty;
        }

        return count.Value.ToString("0");
    }

    /// <summary>
    /// Handles four cases: neither value gives an empty string, tier only gives the trimmed tier,
    /// amount only gives the formatted amount, and both give FormatAumTier of amount and tier.
    /// </summary>
    private static string FormatAum(double? aumYi, string? tier)
    {
        if (aumYi is null && string.IsNullOrWhiteSpace(tier))
        {
            return string.Empty;
        }

        if (aumYi is null)
        {
            // The first check ensures tier is not blank here, so the null-forgiving operator
            // holds.
            return tier!.Trim();
        }

        var amount = FundDetailCompanyAnalysisCopyPresenter.FormatAumYi(aumYi.Value);
        return string.IsNullOrWhiteSpace(tier) ? amount : FundDetailCompanyAnalysisCopyPresenter.FormatAumTier(amount, tier.Trim());
    }
}
