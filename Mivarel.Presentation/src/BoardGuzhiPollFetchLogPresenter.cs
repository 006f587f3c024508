/*
 * Formats the poll and fetch log lines for board valuation: the poll interval, keep-old and
 * unchanged outcomes, successful fetches and soft failures. Output goes through string.Create with
 * the invariant culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>板卡估值轮询 / 拉取日志（纯格式化）。</summary>
public static class BoardGuzhiPollFetchLogPresenter
{
    /// <summary>
    /// seconds uses the custom "0" format, so 12.6 prints as "13". session and dataUnchanged are
    /// written as 1 or 0, not as True or False.
    /// </summary>
    public static string BuildPollIntervalLog(double seconds, bool session, bool dataUnchanged) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-poll-interval seconds={seconds:0} session={(session ? 1 : 0)} unchanged={(dataUnchanged ? 1 : 0)}");

    public static string BuildPollSoftFailLog(string exceptionType, string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-poll-soft-fail {exceptionType}: {message}");

    /// <summary>
    /// forceFullFetch is interpolated directly here and in the other fetch builders, so it prints
    /// as "True" or "False", unlike the 1/0 flags in the poll line.
    /// </summary>
    public static string BuildFetchKeepOldLog(int existingCount, string dataVer, bool forceFullFetch) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-fetch keep-old empty-snapshot existing={existingCount} dataver={dataVer} force={forceFullFetch}");

    /// <summary>
    /// guZhiTime is an object, so it prints through its own ToString, and a null value leaves
    /// "time=" empty.
    /// </summary>
    public static string BuildFetchOkLog(int guZhiDate, object? guZhiTime, string dataVer, bool forceFullFetch) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-fetch ok gzrq={guZhiDate} time={guZhiTime} dataver={dataVer} force={forceFullFetch}");

    /// <summary>
    /// A null cachedGuZhiDate leaves "cachedGzrq=" followed by nothing.
    /// </summary>
    public static string BuildFetchUnchangedLog(string dataVer, int? cachedGuZhiDate, bool forceFullFetch) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-fetch unchanged dataver={dataVer} cachedGzrq={cachedGuZhiDate} force={forceFullFetch}");

    public static string BuildFetchSoftFailLog(string exceptionType, string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-fetch-soft-fail {exceptionType}: {message}");
}
