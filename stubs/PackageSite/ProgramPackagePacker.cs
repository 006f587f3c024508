// Stand-in for the package download site, which cannot be had here: builds the full program package.
using System.IO.Compression;

namespace Mivarel.Stubs.PackageSite;

/// <summary>
/// <c>winui_full_&lt;v&gt;.zip</c> with a root <c>program_manifest.json</c> listing exactly its file
/// entries, the <c>.meta.json</c> sidecar and the program <c>latest.json</c>.
/// </summary>
internal static class ProgramPackagePacker
{
    // Top folders and file names the installer's manifest gate ignores or refuses; launched.txt is
    // what the stand-in client leaves when it was run in place.
    private static readonly string[] SkippedTopFolders = ["data", "logs", "publish", "config", "app.prev"];
    private static readonly string[] SkippedNames = ["installed.json", "pending-update.json", "program_manifest.json", "launched.txt"];

    public static void Pack(string programDir, string appVersion, string siteDir, string baseUrl)
    {
        var files = Directory.EnumerateFiles(programDir, "*", SearchOption.AllDirectories)
            .Select(full => (Full: full, Rel: Path.GetRelativePath(programDir, full).Replace('\\', '/')))
            .Where(f => IsPackaged(f.Rel))
            .OrderBy(f => f.Rel, StringComparer.Ordinal)
            .Select(f => (f.Full, f.Rel, Sha: PackageJson.Sha256HexOfFile(f.Full)))
            .ToList();
        if (!files.Any(f => string.Equals(f.Rel, "mivarel.exe", StringComparison.OrdinalIgnoreCase)))
            throw new InvalidOperationException("program folder has no mivarel.exe at its root: " + programDir);

        var zipName = $"winui_full_{appVersion}.zip";
        var zipPath = Path.Combine(siteDir, zipName);
        using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
        {
            var manifest = new
            {
                version = appVersion,
                files = files.Select(f => new { path = f.Rel, sha256 = f.Sha }).ToArray(),
            };
            using (var s = zip.CreateEntry("program_manifest.json").Open())
                s.Write(PackageJson.ToBytes(manifest));
            foreach (var f in files)
                zip.CreateEntryFromFile(f.Full, f.Rel, CompressionLevel.Optimal);
        }

        var zipSha = PackageJson.Sha256HexOfFile(zipPath);
        var metaName = $"winui_full_{appVersion}.meta.json";
        PackageJson.Write(Path.Combine(siteDir, metaName), new { zip_sha256 = zipSha });
        PackageJson.Write(Path.Combine(siteDir, "latest.json"), new
        {
            app_version = appVersion,
            zip_name = zipName,
            zip_sha256 = zipSha,
            url = baseUrl + zipName,
            meta_url = baseUrl + metaName,
        });
        Console.WriteLine($"program package {zipName}: {files.Count} files, sha256 {zipSha}");
    }

    private static bool IsPackaged(string rel)
    {
        var parts = rel.Split('/');
        if (parts.Length > 1 && SkippedTopFolders.Contains(parts[0], StringComparer.OrdinalIgnoreCase))
            return false;
        var name = parts[^1];
        return !name.EndsWith(".pdb", StringComparison.OrdinalIgnoreCase)
            && !SkippedNames.Contains(name, StringComparer.OrdinalIgnoreCase);
    }
}
