/*
 * Builds overview statistics for a legacy account file. NAV prices and NAV dates come through
 * caller-supplied delegates, so callers decide where fund prices are looked up.
 */
namespace Mivarel.Application.Accounts;

public interface ILegacyAccountOverviewService
{
    /// <summary>
    /// Three delegates are required: latest NAV per code, NAV as of an int yyyymmdd date, and the
    /// previous NAV date. The optional ones default to null. They add a custom period range, the
    /// latest NAV date, a market reference day, a money carry projector, and a batch as-of lookup
    /// keyed by date.
    /// </summary>
    Task<LegacyAccountOverviewStats?> TryLoadAsync(
        string username,
        string password,
        Func<IReadOnlyList<string>, CancellationToken, Task<IReadOnlyDictionary<string, decimal>>> resolveLatestUnitNavAsync,
        Func<IReadOnlyList<string>, int, CancellationToken, Task<IReadOnlyDictionary<string, decimal>>> resolveUnitNavAsOfAsync,
        Func<IReadOnlyList<string>, int, CancellationToken, Task<int?>> resolvePreviousNavDateAsync,
        CancellationToken cancellationToken,
        int? customPeriodBeginYyyymmdd = null,
        int? customPeriodEndYyyymmdd = null,
        Func<IReadOnlyList<string>, CancellationToken, Task<int?>>? resolveLatestNavDateAsync = null,
        int? marketRefDayYyyymmdd = null,
        Func<IReadOnlyList<MoneyCarryFetchRequest>, CancellationToken, Task<IMoneyCarryProjector?>>? resolveMoneyCarryAsync = null,
        Func<IReadOnlyList<string>, IReadOnlyList<int>, CancellationToken, Task<IReadOnlyDictionary<int, IReadOnlyDictionary<string, decimal>>>>? resolveUnitNavAsOfBatchAsync = null);

    /// <summary>
    /// The as-of variant needs only the as-of NAV lookup. hideZeroShare defaults to false.
    /// </summary>
    Task<LegacyAccountOverviewStats?> TryLoadAsOfAsync(
        string username,
        string password,
        int asOfDateYyyymmdd,
        Func<IReadOnlyList<string>, int, CancellationToken, Task<IReadOnlyDictionary<string, decimal>>> resolveUnitNavAsOfAsync,
        CancellationToken cancellationToken,
        bool hideZeroShare = false,
        Func<IReadOnlyList<MoneyCarryFetchRequest>, CancellationToken, Task<IMoneyCarryProjector?>>? resolveMoneyCarryAsync = null);

    /// <summary>
    /// Synchronous. The name implies cached stats; callers use it to drop them when the underlying
    /// data changes.
    /// </summary>
    void InvalidateStatsCache();
}
