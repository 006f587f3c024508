/*
 * Builds the market cache directory under a given local app data root from three fixed segments
 * via AppLocalDataPathPresenter.CombineUnder, then puts the catalog, quote snapshot and
 * listed-quotes JSON files side by side in it. Each path method recomputes the directory, so for
 * one root all three files share a folder.
 */
using System.IO;

namespace Mivarel.Presentation;

/// <summary>行情本地缓存目录与文件路径。</summary>
public static class IndexMarketLocalCachePathPresenter
{
    public const string CatalogFileName = "index-catalog.json";
    public const string QuoteSnapshotFileName = "quote-snapshot.json";
    public const string ListedQuotesFileName = "listed-quotes.json";

    public static string ResolveMarketCacheDirectory(string localAppData) =>
        AppLocalDataPathPresenter.CombineUnder(localAppData, new[] { "ZENDAVIK", "cache", "market" });

    public static string ResolveCatalogPath(string localAppData) =>
        Path.Combine(ResolveMarketCacheDirectory(localAppData), CatalogFileName);

    public static string ResolveQuoteSnapshotPath(string localAppData) =>
        Path.Combine(ResolveMarketCacheDirectory(localAppData), QuoteSnapshotFileName);

    public static string ResolveListedQuotesPath(string localAppData) =>
        Path.Combine(ResolveMarketCacheDirectory(localAppData), ListedQuotesFileName);
}
