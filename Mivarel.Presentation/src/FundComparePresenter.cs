/*
 * Turns a snapshot of several funds into the view models for a fund comparison screen.
 * BuildOverview produces the KPI cards and the matrix, and other builders produce rating and
 * profile rows, a verdict view and manager link lists. Small formatters turn nullable numbers into
 * display text, with NullText for any missing or non-finite value. ResolveTone and FindBestIndex
 * add colour and a best-in-column flag to the same numbers. PerfColumns keys are mapped to
 * FundComparePerf fields by ReadPerfValue, so the two must list the same keys. Numbers use the
 * invariant culture, so the decimal point stays a dot in every locale.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundComparePresenter
{
    /// <summary>
    /// Placeholder for missing, non-finite or unrated values. BuildManagerSummary compares against
    /// it to tell a real star string from a missing one.
    /// </summary>
    public const string NullText = "---";

    /// <summary>
    /// This order sets the order of the performance headers and of the performance cells in every
    /// matrix row. A key ReadPerfValue does not know shows NullText with no best cell. The third
    /// argument is read as HigherIsBetter and is true for all seven columns.
    /// </summary>
    public static readonly IReadOnlyList<FundCompareMatrixColumn> PerfColumns =
    [
        new("day_pct", FundCompareCopyPresenter.Day, true),
        new("month_pct", FundCompareCopyPresenter.OneMonth, true),
        new("y3m_pct", FundCompareCopyPresenter.ThreeMonth, true),
        new("half_pct", FundCompareCopyPresenter.HalfYear, true),
        new("y1_pct", FundCompareCopyPresenter.OneYear, true),
        new("y3_pct", FundCompareCopyPresenter.ThreeYear, true),
        new("ytd_pct", FundCompareCopyPresenter.Ytd, true)
    ];

    public static string FormatPct(double? value)
    {
        if (value is null || !double.IsFinite(value.Value))
        {
            return NullText;
        }

        // Every value is taken as already a percentage, so 12.5 becomes "12.50%" and a 0.8%
        // return is shown as "0.80%".
        var pct = value.Value;
        return pct.ToString("0.00", CultureInfo.InvariantCulture) + "%";
    }

    public static FundCompareValueTone ResolveTone(double? value)
    {
        // Zero counts as neutral, so 0.00% is not coloured; 0.5 gives Up and -0.01 gives Down.
        if (value is null || !double.IsFinite(value.Value) || value.Value == 0)
        {
            return FundCompareValueTone.Neutral;
        }

        return value.Value > 0 ? FundCompareValueTone.Up : FundCompareValueTone.Down;
    }

    public static string FormatStar(double? value)
    {
        // Zero and negative ratings count as unrated and show NullText, not a clamped single star.
        if (value is null || !double.IsFinite(value.Value) || value.Value <= 0)
        {
            return NullText;
        }

        // Math.Round rounds half to even by default: 3.6 gives 4 stars, 2.5 gives 2, 0.3 rounds to
        // 0 but the clamp lifts it to 1, and 7 gives 5.
        var n = Math.Clamp((int)Math.Round(value.Value), 1, 5);
        return new string('★', n);
    }

    public static string FormatSharpe(double? value)
    {
        if (value is null || !double.IsFinite(value.Value))
        {
            return NullText;
        }

        return value.Value.ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Managers with no star, or a star of zero or less, are left out of the mean. For example,
    /// stars 4, null, 0 and 5 average to 4.5. When no manager has a positive star, the result is
    /// null.
    /// </summary>
    public static double? AverageManagerStar(IReadOnlyList<FundCompareManager> managers)
    {
        if (managers.Count == 0)
        {
            return null;
        }

        var stars = managers
            .Select(m => m.Star)
            .Where(s => s is > 0)
            .Select(s => s!.Value)
            .ToList();

        return stars.Count == 0 ? null : stars.Average();
    }

    /// <summary>
    /// Returns the index of the highest (or lowest) finite value, or -1 when no entry is finite, so
    /// callers comparing a loop index with it flag nothing. The comparison is strict, so ties keep
    /// the first index: [null, 3, 5, 5] with preferHigher gives 2.
    /// </summary>
    public static int FindBestIndex(IReadOnlyList<double?> values, bool preferHigher)
    {
        var bestIdx = -1;
        double? best = null;

        for (var i = 0; i < values.Count; i++)
        {
            var v = values[i];
            if (v is null || !double.IsFinite(v.Value))
            {
                continue;
            }

            if (best is null)
            {
                best = v;
                bestIdx = i;
                continue;
            }

            var better = preferHigher ? v.Value > best.Value : v.Value < best.Value;
            if (better)
            {
                best = v;
                bestIdx = i;
            }
        }

        return bestIdx;
    }

    /// <summary>
    /// Reads the digits directly after the first case-insensitive "/jl/m" in the link, so
    /// "/JL/m1234/x" gives 1234. It returns null when the marker is absent, when no digit follows
    /// it, or when the digit run is too large for an int.
    /// </summary>
    public static int? TryParseMgrUid(string? profileHref)
    {
        if (string.IsNullOrWhiteSpace(profileHref))
        {
            return null;
        }

        var idx = profileHref.IndexOf("/jl/m", StringComparison.OrdinalIgnoreCase);
        if (idx < 0)
        {
            return null;
        }

        var start = idx + "/jl/m".Length;
        var end = start;
        while (end < profileHref.Length && char.IsDigit(profileHref[end]))
        {
            end++;
        }

        if (end <= start)
        {
            return null;
        }

        return int.TryParse(
            profileHref[start..end],
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out var uid) ? uid : null;
    }

    public static FundCompareOverviewVm BuildOverview(FundCompareSnapshot snapshot)
    {
        var funds = snapshot.Funds;
        // Index of the best one-year return, which flags the matching KPI card; -1 flags no card.
        var bestYearIdx = FindBestIndex(funds.Select(f => f.Perf.Y1Pct).ToList(), true);

        var kpis = new List<FundCompareKpiCardVm>();
        for (var i = 0; i < funds.Count; i++)
        {
            var f = funds[i];
            var manStar = AverageManagerStar(f.Managers);
            kpis.Add(new FundCompareKpiCardVm(
                f.Profile.FundCode,
                f.Profile.FundName,
                f.Profile.FundType,
                FormatPct(f.Perf.Y1Pct),
                ResolveTone(f.Perf.Y1Pct),
                FormatStar(f.SiteRating?.Star),
                manStar is null ? NullText : FormatStar(manStar),
                FormatPct(f.Allocation?.StockPct),
                i == bestYearIdx));
        }

        // The header holds 3 identity labels, 7 performance labels and 5 rating and holding
        // labels. These match, in the same order, the 15 cells added to each row below, so a
        // change to one list needs the same change to the other.
        var header = new List<string>
        {
            FundCompareCopyPresenter.Code,
            FundCompareCopyPresenter.Name,
            FundCompareCopyPresenter.Type
        };
        header.AddRange(PerfColumns.Select(c => c.Label));
        header.AddRange(
        [
            FundCompareCopyPresenter.SiteStar,
            FundCompareCopyPresenter.Drawdown,
            FundCompareCopyPresenter.Sharpe,
            FundCompareCopyPresenter.Manager,
            FundCompareCopyPresenter.EquitySleeve
        ]);

        var rows = new List<FundCompareMatrixRowVm>();
        for (var cIdx = 0; cIdx < funds.Count; cIdx++)
        {
            var fund = funds[cIdx];
            var cells = new List<FundCompareMatrixCellVm>();

            cells.Add(new FundCompareMatrixCellVm(
                fund.Profile.FundCode,
                false,
                FundCompareValueTone.Neutral));
            cells.Add(new FundCompareMatrixCellVm(
                fund.Profile.FundName,
                false,
                FundCompareValueTone.Neutral));
            cells.Add(new FundCompareMatrixCellVm(
                fund.Profile.FundType,
                false,
                FundCompareValueTone.Neutral));

            foreach (var column in PerfColumns)
            {
                var value = ReadPerfValue(fund.Perf, column.Key);
                // The best index is computed over all funds for this column, so the flag marks the
                // one fund whose value wins the whole column.
                var best = FindBestIndex(
                    funds.Select(f => ReadPerfValue(f.Perf, column.Key)).ToList(),
                    column.HigherIsBetter);
                cells.Add(new FundCompareMatrixCellVm(
                    FormatPct(value),
                    cIdx == best,
                    ResolveTone(value)));
            }

            var bestStar = FindBestIndex(funds.Select(f => f.SiteRating?.Star).ToList(), true);
            // MaxDrawdown is ranked with preferHigher set to true, so the fund with the largest
            // stored value gets the flag.
            var bestDraw = FindBestIndex(funds.Select(f => f.SiteRating?.MaxDrawdown).ToList(), true);
            var bestSharpe = FindBestIndex(funds.Select(f => f.SiteRating?.Sharpe).ToList(), true);

            cells.Add(new FundCompareMatrixCellVm(
                FormatStar(fund.SiteRating?.Star),
                cIdx == bestStar,
                FundCompareValueTone.Neutral));
            cells.Add(new FundCompareMatrixCellVm(
                FormatPct(fund.SiteRating?.MaxDrawdown),
                cIdx == bestDraw,
                ResolveTone(fund.SiteRating?.MaxDrawdown)));
            cells.Add(new FundCompareMatrixCellVm(
                FormatSharpe(fund.SiteRating?.Sharpe),
                cIdx == bestSharpe,
                FundCompareValueTone.Neutral));
            // The manager and equity share cells never carry a best flag.
            cells.Add(new FundCompareMatrixCellVm(
                BuildManagerSummary(fund.Managers),
                false,
                FundCompareValueTone.Neutral));
            cells.Add(new FundCompareMatrixCellVm(
                FormatPct(fund.Allocation?.StockPct),
                false,
                FundCompareValueTone.Neutral));

            rows.Add(new FundCompareMatrixRowVm(fund.Profile.FundCode, cells));
        }

        return new FundCompareOverviewVm(kpis, header, rows);
    }

    public static IReadOnlyList<FundCompareRatingRowVm> BuildRatingRows(FundCompareSnapshot snapshot)
    {
        return snapshot.Funds.Select(fund => new FundCompareRatingRowVm(
            fund.Profile.FundCode,
            fund.Profile.FundName,
            FormatStar(fund.SiteRating?.Star),
            FormatPct(fund.SiteRating?.Cagr),
            ResolveTone(fund.SiteRating?.Cagr),
            FormatPct(fund.SiteRating?.MaxDrawdown),
            FormatSharpe(fund.SiteRating?.Sharpe),
            BuildManagerLinks(fund.Managers))).ToList();
    }

    public static IReadOnlyList<FundCompareProfileRowVm> BuildProfileRows(FundCompareSnapshot snapshot)
    {
        return snapshot.Funds.Select(fund => new FundCompareProfileRowVm(
            fund.Profile.FundCode,
            fund.Profile.FundName,
            fund.Profile.FundType,
            fund.Profile.EstablishDate,
            fund.Profile.Company,
            fund.Profile.CompanyUid,
            fund.Profile.CompanyHref,
            BuildManagerLinks(fund.Managers))).ToList();
    }

    public static FundCompareVerdictVm BuildVerdictVm(FundCompareVerdict verdict)
    {
        var sections = verdict.Sections.Select(sec => new FundCompareVerdictCardVm(sec.Title, sec.Points)).ToList();
        // The flat points become a single Highlight card only when there are no sections. If
        // sections exist, the flat points are not shown; if there are neither sections nor points,
        // the card list is empty.
        if (sections.Count == 0 && verdict.Points.Count > 0)
        {
            sections.Add(new FundCompareVerdictCardVm(FundCompareCopyPresenter.Highlight, verdict.Points));
        }

        return new FundCompareVerdictVm(sections, verdict.Disclaimer);
    }

    public static IReadOnlyList<FundCompareManagerLinkVm> BuildManagerLinks(
        IReadOnlyList<FundCompareManager> managers)
    {
        // A non-blank StarText on the manager is used in place of the formatted numeric Star.
        return managers.Select(m => new FundCompareManagerLinkVm(
            m.Name,
            string.IsNullOrWhiteSpace(m.StarText) ? FormatStar(m.Star) : m.StarText,
            m.StartDate,
            TryParseMgrUid(m.ProfileHref),
            m.ProfileHref)).ToList();
    }

    /// <summary>
    /// Shows at most the first two managers, one per line, each as its name plus star text. The
    /// star is dropped when it is blank or NullText, giving for example "A ★★★\nB".
    /// </summary>
    private static string BuildManagerSummary(IReadOnlyList<FundCompareManager> managers)
    {
        if (managers.Count == 0)
        {
            return NullText;
        }

        return string.Join("\n", managers.Take(2)
            .Select(m =>
            {
                var star = string.IsNullOrWhiteSpace(m.StarText) ? FormatStar(m.Star) : m.StarText;
                return !string.IsNullOrWhiteSpace(star) && star != NullText ? m.Name + " " + star : m.Name;
            }));
    }

    /// <summary>
    /// An unknown key maps to null, which formats as NullText and never wins in FindBestIndex.
    /// </summary>
    private static double? ReadPerfValue(FundComparePerf perf, string key) => key switch
    {
        "day_pct" => perf.DayPct,
        "month_pct" => perf.MonthPct,
        "y3m_pct" => perf.Y3mPct,
        "half_pct" => perf.HalfPct,
        "y1_pct" => perf.Y1Pct,
        "y3_pct" => perf.Y3Pct,
        "ytd_pct" => perf.YtdPct,
        _ => null
    };
}
