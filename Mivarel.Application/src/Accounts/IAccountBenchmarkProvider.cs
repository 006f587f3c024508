namespace Mivarel.Application.Accounts;

/// <summary>Blended benchmark series from the equity and fixed-income legs.</summary>
public interface IAccountBenchmarkProvider
{
    /// <summary>
    /// The range is given as YYYYMMDD ints.
    /// </summary>
    AccountBenchmarkSeries TryGetSeries(int beginYyyymmdd, int endYyyymmdd);
}
