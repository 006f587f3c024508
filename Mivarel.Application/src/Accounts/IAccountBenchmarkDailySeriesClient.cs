namespace Mivarel.Application.Accounts;

/// <summary>Narrow port for per-index daily closing prices for cashflow XIRR.</summary>
public interface IAccountBenchmarkDailySeriesClient
{
    /// <summary>
    /// Returns index points for one api code between two YYYYMMDD dates, such as the codes in
    /// AccountBenchmarkLegCodes.
    /// </summary>
    IReadOnlyList<AccountBenchmarkPoint> TryGetIndexPoints(string apiCode, int beginYyyymmdd, int endYyyymmdd);
}
