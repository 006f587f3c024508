// Stand-in for the package download site, which cannot be had here: builds the base NAV data package.
using System.IO.Compression;

namespace Mivarel.Stubs.PackageSite;

/// <summary>
/// A zip of one data version folder (installed as <c>&lt;dataRoot&gt;/versions/&lt;v&gt;/</c>): the files of
/// the data folder as they are, plus <c>hist/&lt;shard:00&gt;/&lt;code&gt;.nav.bin</c> / <c>.money.bin</c> written
/// from the CSV sources; and the data <c>latest.json</c> under <c>data/</c>.
/// </summary>
internal static class DataPackagePacker
{
    public static void Pack(string dataDir, string histSrcDir, string dataVersion, string siteDir, string dataBaseUrl)
    {
        var zipName = $"nav_base_{dataVersion}.zip";
        var zipPath = Path.Combine(siteDir, "data", zipName);
        Directory.CreateDirectory(Path.GetDirectoryName(zipPath)!);

        var count = 0;
        using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
        {
            foreach (var full in Directory.EnumerateFiles(dataDir, "*", SearchOption.AllDirectories).Order(StringComparer.Ordinal))
            {
                zip.CreateEntryFromFile(full, Path.GetRelativePath(dataDir, full).Replace('\\', '/'), CompressionLevel.Optimal);
                count++;
            }

            var sources = Directory.Exists(histSrcDir)
                ? Directory.EnumerateFiles(histSrcDir, "*.csv", SearchOption.AllDirectories).Order(StringComparer.Ordinal)
                : Enumerable.Empty<string>();
            foreach (var csv in sources)
            {
                // <code>.nav.csv / <code>.money.csv
                var name = Path.GetFileNameWithoutExtension(csv);
                var isMoney = name.EndsWith(".money", StringComparison.OrdinalIgnoreCase);
                var code = name[..name.LastIndexOf('.')];
                var rel = $"hist/{NavHistBinWriter.Shard(code):00}/{code}{(isMoney ? ".money.bin" : ".nav.bin")}";
                using (var s = zip.CreateEntry(rel, CompressionLevel.Optimal).Open())
                    s.Write(NavHistBinWriter.FromCsv(csv, isMoney));
                Console.WriteLine($"history {rel}");
                count++;
            }
        }

        var zipSha = PackageJson.Sha256HexOfFile(zipPath);
        PackageJson.Write(Path.Combine(siteDir, "data", "latest.json"), new
        {
            schema_version = 1,
            dataset_name = "nav",
            package_format = "zip",
            package_kind = "base",
            active_version = dataVersion,
            to_version = dataVersion,
            package_zip_url = dataBaseUrl + zipName,
            relative_zip_path = zipName,
            package_zip_sha256 = zipSha,
            published_at = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
        });
        Console.WriteLine($"data package {zipName}: {count} files, sha256 {zipSha}");
    }
}
