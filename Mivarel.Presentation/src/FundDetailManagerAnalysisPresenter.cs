/*
 * Turns fund-manager data into view models for the manager section of the fund detail page. It
 * produces a card list with hero metric tiles and a star line, a former-manager overview, and a
 * dense eight-column table. Build prefers a profile snapshot and maps each entry through MapEntry,
 * which merges the entry with a manager-index lookup and, for current managers only, a per-UID
 * profile. Without profile entries it falls back to the profiles in the detail state, and then to
 * a plain message. BuildDenseManagerTable flattens cards into table rows separately from Build.
 * FormatTenureRange writes tenures as "start — end", and FormatTenureDuration parses that form
 * back into a length.
 */
using System.Text;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailManagerAnalysisPresenter
{
    /// <summary>
    /// Caps on the rows copied into each card; when a list is cut, the panel titles in MapEntry
    /// show both the shown count and the full count.
    /// </summary>
    public const int MaxActiveFundsPerCard = 12;
    public const int MaxTenuresPerCard = 12;
    /// <summary>
    /// Current managers come first, then former ones, in input order; a null former list is treated
    /// as empty.
    /// </summary>
    public static FundDetailBottomInfoContent BuildDenseManagerTable(
        IReadOnlyList<FundDetailBottomInfoManagerCard> current,
        IReadOnlyList<FundDetailBottomInfoManagerCard>? former = null)
    {
        var formerCards = former ?? [];
        var rows = new List<FundDetailBottomInfoTableRow>(current.Count + formerCards.Count);
        var index = 0;

        foreach (var card in current.Concat(formerCards))
        {
            // Reads indexes 0 to 6 without a bounds check, so every card must carry at least seven
            // dense cells; the eighth column is always the flattened biography.
            var dense = card.DenseTableCells;
            var biography = FormatManagerTableBiography(card.BiographyText);
            var cells = new List<string>(8)
            {
                dense[0],
                dense[1],
                dense[2],
                dense[3],
                dense[4],
                dense[5],
                dense[6],
                biography,
            };
            // The third argument is true for the 2nd, 4th, … rows, counted across the current and
            // former lists combined, so the alternation does not restart between them.
            rows.Add(new FundDetailBottomInfoTableRow(cells, false, index % 2 == 1));
            index++;
        }

        // With no cards at all, a single empty-state message is returned instead of a table with
        // only a header.
        if (rows.Count == 0)
        {
            return FundDetailBottomInfoContent.Message(FundDetailEmptyCopyPresenter.ManagerEmpty);
        }

        return new FundDetailBottomInfoContent(
            FundDetailBottomInfoContentKind.Table,
            string.Empty,
            FundDetailOtherInfoTableLayout.ManagerHeaders,
            rows,
            Array.Empty<FundDetailBottomInfoKvItem>(),
            Array.Empty<FundDetailBottomInfoManagerCard>())
        {
            TableColumns = FundDetailOtherInfoTableLayout.ManagerColumns,
            ShowTableHeader = true,
        };
    }

    /// <summary>
    /// Table cells are single-line, so a biography that is blank or holds the empty-state copy
    /// becomes "---", and line breaks become spaces.
    /// </summary>
    private static string FormatManagerTableBiography(string biography)
    {
        if (string.IsNullOrWhiteSpace(biography)
            || biography == FundDetailEmptyCopyPresenter.BiographyEmpty)
        {
            return "---";
        }

        // Each CR and LF becomes its own space, so a CRLF pair leaves two spaces.
        return biography.Trim().Replace('\r', ' ').Replace('\n', ' ');
    }

    /// <summary>
    /// Three sources are tried in order: profile entries, then state.ManagerProfiles, then a text
    /// message built from state. A null state is handled only after the profile path has produced
    /// nothing.
    /// </summary>
    public static FundDetailManagerAnalysisVisual Build(
        FundDetailState? state,
        FundManagerProfileSnapshot? profile = null,
        FundManagerIndexSnapshot? managerIndex = null,
        IReadOnlyDictionary<int, FundManagerUidProfileSnapshot>? uidProfiles = null)
    {
        // Index rows and UID profiles are both keyed by the manager UID; missing inputs become
        // empty lookups, so later TryGetValue calls simply miss.
        var indexByUid = BuildManagerIndexLookup(managerIndex);
        var uids = uidProfiles ?? new Dictionary<int, FundManagerUidProfileSnapshot>();
        // Current takes precedence when it has entries; otherwise Managers is used, and a null
        // profile yields an empty list.
        var entries = profile?.Current.Count > 0
            ? profile.Current
            : profile?.Managers ?? [];
        if (entries.Count > 0)
        {
            // Only current managers are enriched with a UID profile; former cards get null, so
            // they never carry active-fund or tenure panels.
            var currentCards = entries.Select(entry =>
                    MapEntry(entry, indexByUid, ResolveUid(entry, uids)))
                .ToList();
            var former = profile?.Former ?? [];
            var formerCards = former
                .Select(entry => MapEntry(entry, indexByUid, null))
                .ToList();
            var teamSummary = BuildTeamSummary(currentCards.Count, formerCards.Count);
            // Several current managers are joined into one headline with the Chinese enumeration
            // comma.
            return new FundDetailManagerAnalysisVisual(
                currentCards.Count == 1
                    ? currentCards[0].Name
                    : string.Join("、", currentCards.Select(card => card.Name)),
                teamSummary,
                BuildFormerSectionTitle(formerCards.Count),
                BuildFormerOverview(formerCards),
                new FundDetailBottomInfoContent(
                    FundDetailBottomInfoContentKind.ManagerCards,
                    string.Empty,
                    Array.Empty<string>(),
                    Array.Empty<FundDetailBottomInfoTableRow>(),
                    Array.Empty<FundDetailBottomInfoKvItem>(),
                    currentCards),
                formerCards,
                BuildHeroMetrics(currentCards, formerCards.Count),
                ResolveHeroStar(currentCards));
        }

        if (state is null)
        {
            return new FundDetailManagerAnalysisVisual(
                FundDetailEmptyCopyPresenter.ManagerEmpty,
                string.Empty,
                "历任基金经理",
                string.Empty,
                FundDetailBottomInfoContent.Message(FundDetailEmptyCopyPresenter.ManagerEmpty),
                Array.Empty<FundDetailBottomInfoManagerCard>(),
                Array.Empty<FundDetailHoldingsMetricTile>(),
                "");
        }

        // Gives the headline a generic label when the state carries no usable manager text.
        var currentName = string.IsNullOrWhiteSpace(state.ManagerText) || state.ManagerText == "---"
            ? "基金经理"
            : state.ManagerText.Trim();
        // State profiles carry only a start date, so every tenure is open-ended ("start — 至今"),
        // and the resulting duration also fills CareerYearsText.
        if (state.ManagerProfiles.Count > 0)
        {
            var currentCards = state.ManagerProfiles.Select(profileEntry =>
            {
                var tenureText = FormatTenureRange(profileEntry.TenureStartDateText, "---");
                var duration = FormatTenureDuration(tenureText);
                return new FundDetailBottomInfoManagerCard(
                    profileEntry.Name,
                    tenureText,
                    profileEntry.TenureStatusText,
                    profileEntry.GenderText,
                    profileEntry.EducationText,
                    profileEntry.BiographyText,
                    TenureDurationText: duration,
                    TenureStartText: profileEntry.TenureStartDateText,
                    TenureEndText: "---",
                    CareerYearsText: duration);
            }).ToList();
            return new FundDetailManagerAnalysisVisual(
                currentName,
                BuildTeamSummary(currentCards.Count, 0),
                "历任基金经理",
                string.Empty,
                new FundDetailBottomInfoContent(
                    FundDetailBottomInfoContentKind.ManagerCards,
                    string.Empty,
                    Array.Empty<string>(),
                    Array.Empty<FundDetailBottomInfoTableRow>(),
                    Array.Empty<FundDetailBottomInfoKvItem>(),
                    currentCards),
                Array.Empty<FundDetailBottomInfoManagerCard>(),
                BuildHeroMetrics(currentCards, 0),
                ResolveHeroStar(currentCards));
        }

        // While the detail text contains the loading marker, only the name is shown; otherwise the
        // trimmed detail follows after a blank line.
        var detailText = string.IsNullOrWhiteSpace(state.ManagerDetailText)
            || state.ManagerDetailText.Contains("加载中", StringComparison.Ordinal)
            ? currentName
            : $"{currentName}\n\n{state.ManagerDetailText.Trim()}";

        return new FundDetailManagerAnalysisVisual(
            currentName,
            string.Empty,
            "历任基金经理",
            string.Empty,
            FundDetailBottomInfoContent.Message(detailText),
            Array.Empty<FundDetailBottomInfoManagerCard>(),
            Array.Empty<FundDetailHoldingsMetricTile>(),
            "");
    }

    /// <summary>
    /// Returns null when the entry has no positive UID or no profile is stored under it.
    /// </summary>
    private static FundManagerUidProfileSnapshot? ResolveUid(
        FundManagerProfileEntry entry,
        IReadOnlyDictionary<int, FundManagerUidProfileSnapshot> uids)
    {
        if (entry.MgrUid is not > 0 || !uids.TryGetValue(entry.MgrUid.Value, out var snapshot))
        {
            return null;
        }

        return snapshot;
    }

    /// <summary>
    /// The two headcount tiles are always present; the rating and product tiles are added only when
    /// their counts are positive, giving two to four tiles.
    /// </summary>
    private static IReadOnlyList<FundDetailHoldingsMetricTile> BuildHeroMetrics(
        IReadOnlyList<FundDetailBottomInfoManagerCard> cards,
        int formerCount)
    {
        var tiles = new List<FundDetailHoldingsMetricTile>(4)
        {
            new("现任经理", $"{cards.Count} 人"),
            new("历任经理", $"{formerCount} 人"),
        };

        // Counts cards that have at least one metric tile of their own.
        var withTenure = cards.Count(card => card.MetricTiles.Count > 0);
        if (withTenure > 0)
        {
            tiles.Add(new FundDetailHoldingsMetricTile("有任期评级", $"{withTenure} 人"));
        }

        var activeTotal = cards.Sum(card => card.ActiveFundRows.Count);
        if (activeTotal > 0)
        {
            tiles.Add(new FundDetailHoldingsMetricTile("在管产品", $"{activeTotal} 只"));
        }

        return tiles;
    }

    /// <summary>
    /// The first card with either star text wins, and its overall star is preferred over its tenure
    /// star; with none, an empty string is returned.
    /// </summary>
    private static string ResolveHeroStar(IReadOnlyList<FundDetailBottomInfoManagerCard> cards)
    {
        var starCard = cards.FirstOrDefault(card =>
            !string.IsNullOrWhiteSpace(card.StarText)
            || !string.IsNullOrWhiteSpace(card.TenureStarText));
        if (starCard is null)
        {
            return string.Empty;
        }

        if (string.IsNullOrWhiteSpace(starCard.StarText))
        {
            return starCard.TenureStarText.Trim();
        }

        return starCard.StarText.Trim();
    }

    /// <summary>
    /// Empty only when both counts are zero or below.
    /// </summary>
    private static string BuildTeamSummary(int currentCount, int formerCount)
    {
        if (currentCount <= 0 && formerCount <= 0)
        {
            return string.Empty;
        }

        return $"现任 {currentCount} 人 · 历任 {formerCount} 人";
    }

    private static string BuildFormerSectionTitle(int formerCount)
    {
        return formerCount > 0 ? $"历任基金经理（{formerCount} 人）" : "历任基金经理";
    }

    /// <summary>
    /// Lists at most eight former managers, one line each, then a line with the remaining count.
    /// </summary>
    private static string BuildFormerOverview(IReadOnlyList<FundDetailBottomInfoManagerCard> formerCards)
    {
        if (formerCards.Count == 0)
        {
            return string.Empty;
        }

        var builder = new StringBuilder();
        builder.AppendLine("历任速览：");
        foreach (var card in formerCards.Take(8))
        {
            // The fallback runs only when the duration is null; an empty string from MapEntry is
            // kept and simply drops the suffix.
            var duration = card.TenureDurationText ?? FormatTenureDuration(card.TenureText);
            var suffix = string.IsNullOrWhiteSpace(duration) ? string.Empty : $" · {duration}";
            builder.AppendLine($"- {card.Name}（{card.TenureText}{suffix}）");
        }

        if (formerCards.Count > 8)
        {
            builder.AppendLine($"- 其余 {formerCards.Count - 8} 人见下表。");
        }

        // Trim removes the final newline left by AppendLine.
        return builder.ToString().Trim();
    }

    /// <summary>
    /// Expects the "start — end" form from FormatTenureRange, with "至今" meaning today; any
    /// unparsable part, missing separator or reversed range gives an empty string.
    /// </summary>
    private static string FormatTenureDuration(string tenureText)
    {
        var split = tenureText.IndexOf(" — ", StringComparison.Ordinal);
        // A result of zero means the text begins with the separator, so there is no start to
        // parse.
        if (split <= 0)
        {
            return string.Empty;
        }

        var startText = tenureText[..split].Trim();
        var endText = tenureText[(split + " — ".Length)..].Trim();
        if (!DateTime.TryParse(startText, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var start))
        {
            return string.Empty;
        }

        var end = string.Equals(endText, "至今", StringComparison.Ordinal)
            ? DateTime.Today
            : DateTime.TryParse(endText, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsedEnd)
                ? parsedEnd
                : DateTime.MinValue;
        if (end == DateTime.MinValue || end < start)
        {
            return string.Empty;
        }

        // Counts whole calendar months, minus one if the end day falls before the start day. For
        // example, 2020-03-15 to 2021-05-10 gives 12 + 5 − 3 = 14, reduced to 13, which prints "1
        // 年 1 个月".
        var months = (end.Year - start.Year) * 12 + end.Month - start.Month;
        if (end.Day < start.Day)
        {
            months--;
        }

        // A tenure within the same month, or one that ends a day short of a month, reports less
        // than one month rather than zero.
        if (months < 1)
        {
            return "不足 1 个月";
        }

        if (months < 12)
        {
            return $"{months} 个月";
        }

        var years = months / 12;
        var remainder = months % 12;
        return remainder == 0 ? $"{years} 年" : $"{years} 年 {remainder} 个月";
    }

    /// <summary>
    /// Builds one card from a profile entry. The entry's own value wins for each field, and the UID
    /// profile or index row fills in only blanks or "---" placeholders.
    /// </summary>
    private static FundDetailBottomInfoManagerCard MapEntry(
        FundManagerProfileEntry entry,
        IReadOnlyDictionary<int, FundManagerIndexRow> indexByUid,
        FundManagerUidProfileSnapshot? uid)
    {
        var tenureText = FormatTenureRange(entry.TenureStart, entry.TenureEnd);
        // Normalizes blank or "---" biographies to the empty-state copy, which the next check then
        // treats as missing.
        var biography = NormalizeOptional(entry.Biography, FundDetailEmptyCopyPresenter.BiographyEmpty);
        if (uid is not null && !string.IsNullOrWhiteSpace(uid.Biography))
        {
            if (string.IsNullOrWhiteSpace(biography)
                || biography == FundDetailEmptyCopyPresenter.BiographyEmpty)
            {
                biography = uid.Biography.Trim();
            }
        }

        // The index row's star comes first, and the UID profile's DisplayStar is used only if the
        // index has none.
        var starText = ResolveManagerStarText(entry, indexByUid);
        if (string.IsNullOrWhiteSpace(starText) && uid?.DisplayStar is > 0)
        {
            starText = FundRatingColumnCatalog.FormatStarGlyphs(uid.DisplayStar);
        }

        // For the company, the UID profile hint takes precedence over the index row's hint.
        string? company = null;
        if (!string.IsNullOrWhiteSpace(uid?.CompanyHint))
        {
            company = uid.CompanyHint.Trim();
        }
        else if (entry.MgrUid is > 0
                 && indexByUid.TryGetValue(entry.MgrUid.Value, out var indexRow)
                 && !string.IsNullOrWhiteSpace(indexRow.CompanyHint))
        {
            company = indexRow.CompanyHint.Trim();
        }

        IReadOnlyList<FundDetailManagerActiveFundRow>? activeRows = null;
        string? activeTitle = null;
        IReadOnlyList<FundDetailManagerTenureRow>? tenureRows = null;
        string? tenureTitle = null;
        // The active-fund and tenure panels exist only with a UID profile; otherwise their titles
        // and rows stay null.
        if (uid is not null)
        {
            activeRows = uid.ActiveFunds.Count == 0
                ? Array.Empty<FundDetailManagerActiveFundRow>()
                : uid.ActiveFunds.Take(MaxActiveFundsPerCard).Select(MapActiveFundRow).ToList();
            // A cut list shows "shown/total"; an empty list gets the bare title.
            activeTitle = activeRows.Count == 0
                ? "在管产品"
                : uid.ActiveFunds.Count > MaxActiveFundsPerCard
                    ? $"在管产品（前 {activeRows.Count}/{uid.ActiveFunds.Count} 只）"
                    : $"在管产品（{activeRows.Count} 只）";

            tenureRows = uid.Tenures.Count == 0
                ? Array.Empty<FundDetailManagerTenureRow>()
                : uid.Tenures.Take(MaxTenuresPerCard).Select(MapTenureRow).ToList();
            // Current and former counts come from the shown rows only, so the split is printed
            // only when nothing was cut.
            var currentCount = tenureRows.Count(row => row.StatusText == "在任");
            var formerCount = Math.Max(0, tenureRows.Count - currentCount);
            tenureTitle = tenureRows.Count == 0
                ? "任职经历"
                : uid.Tenures.Count > MaxTenuresPerCard
                    ? $"任职经历（前 {tenureRows.Count}/{uid.Tenures.Count} 段）"
                    : $"任职经历（{tenureRows.Count} 段 · 现任 {currentCount} / 历任 {formerCount}）";
        }

        var education = NormalizeOptional(entry.Education, "---");
        if (string.IsNullOrWhiteSpace(education) || education == "---")
        {
            if (!string.IsNullOrWhiteSpace(uid?.Education))
            {
                education = uid.Education.Trim();
            }
        }

        var gender = NormalizeOptional(entry.Gender, "---");
        if (string.IsNullOrWhiteSpace(gender) || gender == "---")
        {
            if (!string.IsNullOrWhiteSpace(uid?.Gender))
            {
                gender = uid.Gender.Trim();
            }
        }

        var avatar = entry.AvatarUrl;
        if (string.IsNullOrWhiteSpace(avatar) && uid is not null && !string.IsNullOrWhiteSpace(uid.AvatarUrl))
        {
            avatar = uid.AvatarUrl;
        }

        // The duration of this fund's tenure; it is empty when the dates can't be parsed.
        var tenureDuration = FormatTenureDuration(tenureText);
        var tenureStartLabel = string.IsNullOrWhiteSpace(entry.TenureStart) ? "---" : entry.TenureStart.Trim();
        var tenureEndLabel = string.IsNullOrWhiteSpace(entry.TenureEnd) ? "---" : entry.TenureEnd.Trim();
        // Career length runs from the manager's first tenure date to today, taken from the UID
        // profile. Without one it falls back to this fund's tenure duration, and then to null.
        string? firstTenureDuration = null;
        if (uid is not null && !string.IsNullOrWhiteSpace(uid.FirstTenureDate))
        {
            firstTenureDuration = FormatTenureDuration(FormatTenureRange(uid.FirstTenureDate, "至今"));
        }

        firstTenureDuration ??= string.IsNullOrWhiteSpace(tenureDuration) ? null : tenureDuration;

        return new FundDetailBottomInfoManagerCard(
            entry.Name,
            tenureText,
            entry.TenureStatus,
            gender ?? "---",
            education ?? "---",
            biography,
            avatar,
            MgrUidText: entry.MgrUid is > 0 ? entry.MgrUid.Value.ToString() : null,
            StarText: starText,
            TenureStarText: FormatTenureStar(entry.TenureRating),
            TenureReturnText: FormatTenurePercent(entry.TenureRating?.Cagr),
            TenureDrawdownText: FormatTenurePercent(entry.TenureRating?.MaxDrawdown),
            TenureSharpeText: FormatTenureNumber(entry.TenureRating?.Sharpe),
            TenureRadarComment: string.IsNullOrWhiteSpace(entry.TenureRating?.RadarComment)
                ? null
                : entry.TenureRating.RadarComment.Trim(),
            TenureCompositeText: FormatTenureNumber(entry.TenureRating?.Composite),
            TenurePeerText: FormatTenurePeer(entry.TenureRating?.PeerPct),
            TenureRatingDateText: string.IsNullOrWhiteSpace(entry.TenureRating?.RatingDate)
                ? null
                : entry.TenureRating.RatingDate.Trim(),
            CompanyHintText: company,
            TenureDurationText: tenureDuration,
            ActiveFundsTitle: activeTitle,
            ActiveFunds: activeRows,
            TenuresTitle: tenureTitle,
            Tenures: tenureRows,
            TenureStartText: tenureStartLabel,
            TenureEndText: tenureEndLabel,
            CareerYearsText: firstTenureDuration);
    }

    /// <summary>
    /// Delegates to FormatTenureRange, so tenure rows use the same "start — end" form as the cards.
    /// </summary>
    private static string FormatTenurePair(string? start, string? end)
    {
        return FormatTenureRange(start, end);
    }

    /// <summary>
    /// Rows with a UID of zero or below are dropped, and for a duplicated UID only the first row is
    /// kept.
    /// </summary>
    private static IReadOnlyDictionary<int, FundManagerIndexRow> BuildManagerIndexLookup(
        FundManagerIndexSnapshot? managerIndex)
    {
        if (managerIndex?.Rows is null || managerIndex.Rows.Count == 0)
        {
            return new Dictionary<int, FundManagerIndexRow>();
        }

        return managerIndex.Rows
            .Where(row => row.MgrUid > 0)
            .GroupBy(row => row.MgrUid)
            .ToDictionary(group => group.Key, group => group.First());
    }

    /// <summary>
    /// Gives star glyphs only for a positive UID that is found in the index with a positive
    /// DisplayStar, and null otherwise.
    /// </summary>
    private static string? ResolveManagerStarText(
        FundManagerProfileEntry entry,
        IReadOnlyDictionary<int, FundManagerIndexRow> indexByUid)
    {
        if (entry.MgrUid is not > 0 || !indexByUid.TryGetValue(entry.MgrUid.Value, out var row))
        {
            return null;
        }

        if (row.DisplayStar is not > 0)
        {
            return null;
        }

        return FundRatingColumnCatalog.FormatStarGlyphs(row.DisplayStar);
    }

    private static FundDetailManagerActiveFundRow MapActiveFundRow(FundManagerActiveFundRow row)
    {
        return new FundDetailManagerActiveFundRow(
            row.FundCode,
            row.FundName,
            row.FundType,
            FundManagerProductReturnFormatter.FormatHblText(row.IsActiveEquity, row.Hbl),
            FundManagerProductReturnFormatter.ResolveHblBrushHex(row.IsActiveEquity, row.Hbl),
            FundManagerProductReturnFormatter.FormatPeerText(row.IsActiveEquity, row.PeerPctHbl),
            FundManagerProductReturnFormatter.FormatStarText(row.IsActiveEquity, row.TenureStar),
            row.FundTypeTags);
    }

    private static FundDetailManagerTenureRow MapTenureRow(FundManagerTenureRow row)
    {
        return new FundDetailManagerTenureRow(
            row.FundCode,
            row.FundName,
            FormatTenurePair(row.TenureStart, row.TenureEnd),
            string.IsNullOrWhiteSpace(row.TenureStatus) ? "---" : row.TenureStatus.Trim(),
            FundManagerProductReturnFormatter.FormatHblText(row.IsActiveEquity, row.Hbl),
            FundManagerProductReturnFormatter.ResolveHblBrushHex(row.IsActiveEquity, row.Hbl),
            FundManagerProductReturnFormatter.FormatPeerText(row.IsActiveEquity, row.PeerPctHbl),
            FundManagerProductReturnFormatter.FormatStarText(row.IsActiveEquity, row.TenureStar),
            row.FundTypeTags,
            string.IsNullOrWhiteSpace(row.FundType) ? "---" : row.FundType.Trim());
    }

    /// <summary>
    /// Null unless the rating exists and has a positive star count.
    /// </summary>
    private static string? FormatTenureStar(FundManagerTenureRatingSnapshot? rating)
    {
        if (rating?.Star is not > 0)
        {
            return null;
        }

        return FundRatingColumnCatalog.FormatStarGlyphs(rating.Star);
    }

    /// <summary>
    /// Values from 0 to 1 are read as fractions and scaled to percent, while values outside that
    /// range print as given. For example, 0.23 prints "前 23%", and 35 prints "前 35%".
    /// </summary>
    private static string? FormatTenurePeer(double? peerPct)
    {
        if (!peerPct.HasValue || double.IsNaN(peerPct.Value))
        {
            return null;
        }

        var value = peerPct.Value;
        if (value is >= 0 and <= 1)
        {
            value *= 100;
        }

        return "前 " + value.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + "%";
    }

    /// <summary>
    /// Treats the value as a fraction: 0.1234 prints "12.34%".
    /// </summary>
    private static string? FormatTenurePercent(double? value)
    {
        if (!value.HasValue)
        {
            return null;
        }

        return (value.Value * 100).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "%";
    }

    private static string? FormatTenureNumber(double? value)
    {
        return value?.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A blank or "---" end, or "至今", yields an open range. With no start, the end alone is
    /// returned, or "---" when both are missing. For example, ("2020-01-01", null) gives
    /// "2020-01-01 — 至今".
    /// </summary>
    private static string FormatTenureRange(string? start, string? end)
    {
        var s = NormalizeOptional(start, string.Empty);
        var e = NormalizeOptional(end, string.Empty);
        if (string.IsNullOrWhiteSpace(s))
        {
            return string.IsNullOrWhiteSpace(e) ? "---" : e;
        }

        return string.IsNullOrWhiteSpace(e) || e == "至今" ? $"{s} — 至今" : $"{s} — {e}";
    }

    /// <summary>
    /// Blank values and the literal "---" both map to the fallback; any other value is trimmed.
    /// </summary>
    private static string NormalizeOptional(string? value, string fallback = "---")
    {
        return string.IsNullOrWhiteSpace(value) || value == "---" ? fallback : value.Trim();
    }
}
