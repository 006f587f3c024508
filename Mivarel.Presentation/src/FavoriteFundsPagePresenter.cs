/*
 * Turns favorite fund records into FavoriteFundsPageState for the Content, Loading and Failed
 * phases. Build, BuildMoneyFunds and BuildForBoard filter where needed and share one summary: the
 * count, the latest AddedAt as text or "-" when empty, and a hint chosen by emptiness. IsMoneyFund
 * and NormalizeUniverseCode drive the money and universe filters.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>查询自选基金页展示组装。</summary>
public sealed class FavoriteFundsPagePresenter
{
    public FavoriteFundsPageState Build(IReadOnlyList<FavoriteFundRecord> funds)
    {
        ArgumentNullException.ThrowIfNull(funds);

        // An empty list yields "-". Otherwise the newest AddedAt is formatted with seconds; for
        // example, records added at 09:00 and 10:30 on one day show the 10:30 one.
        var latest = funds.Count == 0
            ? "-"
            : funds.Max(x => x.AddedAt).ToString("yyyy-MM-dd HH:mm:ss");
        var hint = funds.Count == 0
            ? FavoriteFundsPageCopyPresenter.EmptyDefault
            : FavoriteFundsPageCopyPresenter.HintDefault;
        return new FavoriteFundsPageState(
            TotalCount: funds.Count,
            LatestAddedAtText: latest,
            Funds: funds,
            HintText: hint,
            Phase: FavoriteFundsPagePhase.Content);
    }

    public FavoriteFundsPageState BuildLoading()
        => new(
            TotalCount: 0,
            LatestAddedAtText: "-",
            Funds: Array.Empty<FavoriteFundRecord>(),
            HintText: FavoriteFundsPageCopyPresenter.LoadingShort,
            Phase: FavoriteFundsPagePhase.Loading);

    /// <param name="previousFunds">上一次展示列表；仅刷新/连接失败时保留，首次加载应为 null。</param>
    public FavoriteFundsPageState BuildFailed(
        string reason,
        IReadOnlyList<FavoriteFundRecord>? previousFunds = null)
    {
        // Keeping previousFunds lets a failed refresh still show the last list with its count and
        // latest time. A first load with null shows an empty list. A blank reason falls back to
        // the short failure text; any other reason is trimmed.
        var list = previousFunds ?? Array.Empty<FavoriteFundRecord>();
        var text = string.IsNullOrWhiteSpace(reason)
            ? FavoriteFundsPageCopyPresenter.LoadFailedShort
            : reason.Trim();
        var latest = list.Count == 0
            ? "-"
            : list.Max(x => x.AddedAt).ToString("yyyy-MM-dd HH:mm:ss");

        return new FavoriteFundsPageState(
            TotalCount: list.Count,
            LatestAddedAtText: latest,
            Funds: list,
            HintText: text,
            Phase: FavoriteFundsPagePhase.Failed);
    }

    public FavoriteFundsPageState BuildMoneyFunds(IReadOnlyList<FavoriteFundRecord> funds)
    {
        ArgumentNullException.ThrowIfNull(funds);

        return BuildFilteredPageState(
            funds.Where(IsMoneyFund).ToList(),
            FavoriteFundsPageCopyPresenter.EmptyMoneyLong,
            FavoriteFundsPageCopyPresenter.HintMoneyPage);
    }

    public FavoriteFundsPageState BuildForBoard(ChromeNavUniverse universe, IReadOnlyList<FavoriteFundRecord> funds, bool money)
    {
        ArgumentNullException.ThrowIfNull(funds);

        var universeCode = ChromeNavUniversePresenter.ResolveUniverseCode(universe);
        // Each record's ProductUniverse is normalized before the case-insensitive comparison with
        // the resolved code. For example, " f " and blank both become "F".
        var scoped = funds.Where(record =>
            string.Equals(
                NormalizeUniverseCode(record.ProductUniverse),
                universeCode,
                StringComparison.OrdinalIgnoreCase));
        // Money and non-money use the same test, so every record in scope goes to exactly one of
        // the two boards.
        var filtered = money
            ? scoped.Where(IsMoneyFund).ToList()
            : scoped.Where(record => !IsMoneyFund(record)).ToList();

        if (money)
        {
            // The empty hint names the universe by its manager-list label, looked up from the
            // resolved code.
            var emptyHint = FavoriteFundsPageCopyPresenter.FormatBoardEmptyMoney(
                ChromeNavUniversePresenter.ResolveManagerListUniverseLabel(universeCode));
            return BuildFilteredPageState(filtered, emptyHint, FavoriteFundsPageCopyPresenter.HintBoardMoney);
        }

        var emptyHintNon = FavoriteFundsPageCopyPresenter.FormatBoardEmptyNonMoney(
            ChromeNavUniversePresenter.ResolveManagerListUniverseLabel(universeCode));
        return BuildFilteredPageState(filtered, emptyHintNon, FavoriteFundsPageCopyPresenter.HintBoardNonMoney);
    }

    /// <summary>
    /// Checks run in order and stop at the first hit: trimmed InvestType equal to MoneyTypeExact,
    /// then InvestType containing MoneyNeedle, then InvestStyle containing it, and finally FundName
    /// containing it. A record with no money word in its types but the needle in its name still
    /// counts as a money fund.
    /// </summary>
    internal static bool IsMoneyFund(FavoriteFundRecord record)
    {
        if (string.Equals(record.InvestType?.Trim(), FavoriteFundsPageCopyPresenter.MoneyTypeExact, StringComparison.Ordinal))
        {
            return true;
        }

        if (!string.IsNullOrWhiteSpace(record.InvestType)
            && record.InvestType.Contains(FavoriteFundsPageCopyPresenter.MoneyNeedle, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (!string.IsNullOrWhiteSpace(record.InvestStyle)
            && record.InvestStyle.Contains(FavoriteFundsPageCopyPresenter.MoneyNeedle, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return record.FundName.Contains(FavoriteFundsPageCopyPresenter.MoneyNeedle, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Trims and upper-cases the code. Null or blank becomes "F", so records without a universe are
    /// scoped as "F".
    /// </summary>
    internal static string NormalizeUniverseCode(string universeCode)
    {
        return string.IsNullOrWhiteSpace(universeCode)
            ? "F"
            : universeCode.Trim().ToUpperInvariant();
    }

    private static FavoriteFundsPageState BuildFilteredPageState(
        IReadOnlyList<FavoriteFundRecord> funds,
        string emptyHint,
        string nonEmptyHint)
    {
        var latest = funds.Count == 0
            ? "-"
            : funds.Max(x => x.AddedAt).ToString("yyyy-MM-dd HH:mm:ss");
        return new FavoriteFundsPageState(
            TotalCount: funds.Count,
            LatestAddedAtText: latest,
            Funds: funds,
            HintText: funds.Count == 0 ? emptyHint : nonEmptyHint,
            Phase: FavoriteFundsPagePhase.Content);
    }
}
