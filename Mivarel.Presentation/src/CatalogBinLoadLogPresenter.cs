/*
 * Supplies catalog-bin load log text: a fixed skip line, and a formatter that writes company and
 * manager counts with the invariant culture plus the root path unquoted.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>catalog-bin 加载日志。</summary>
public static class CatalogBinLoadLogPresenter
{
    /// <summary>无 active snapshot 时跳过。</summary>
    public const string SkipNoActiveLog = "catalog-bin load skip reason=no-active";

    public static string BuildLoadLog(int companies, int managers, string root) =>
        string.Create(CultureInfo.InvariantCulture, $"catalog-bin load companies={companies} managers={managers} root={root}");
}
