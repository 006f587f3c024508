/*
 * Runs the installer under mono in a sandbox, with a program zip fetched from the package site
 * placed beside a copy of the installer. Each test breaks the package in one way, then checks that
 * the exit code and output report the failure and that the install folder is left as it was.
 */
using System.IO.Compression;

namespace Mivarel.Tests;

// Harmless mistakes the installer checks: a package whose sha does not match its meta, and a package
// with a tampered entry (the manifest gate). Both are offered as a local winui_full_<v>.zip beside a
// copy of the installer (ZENDAVIK_WINUI_SETUP_ALLOW_LOCAL=1).
[Collection(SetupCollection.Name)]
public class SetupPackageMistakeTests
{
    [Fact]
    public async Task ZipShaNotMatchingMeta_IsRefused()
    {
        using var sb = new SetupSandbox();
        var zip = await CopyInstallerWithServedZip(sb);
        // ChangeExtension turns winui_full_1.0.0.zip into winui_full_1.0.0.meta.json, the
        // sidecar's name; its zip_sha256 is swapped for a value the test expects not to match.
        File.WriteAllText(Path.ChangeExtension(zip, ".meta.json"), "{\"zip_sha256\":\"" + new string('0', 64) + "\"}");

        var (exit, output) = sb.Run("--smoke", "--install-dir", sb.App);

        Assert.True(exit == 2, output);
        Assert.Contains("SHA256 不匹配", output);
        Assert.False(Directory.Exists(sb.App));
    }

    [Fact]
    public async Task TamperedEntry_FailsTheManifestGate_OldInstallStays()
    {
        using var sb = new SetupSandbox();
        // A first clean install provides an old config to compare against after the failed update.
        Assert.Equal(0, sb.Run("--smoke", "--install-dir", sb.App).Exit);
        var config = Path.Combine(sb.App, "mivarel.exe.config");
        var before = File.ReadAllBytes(config);

        var zip = await CopyInstallerWithServedZip(sb);
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Update))
        {
            // The entry is deleted before a new one of the same name is created, because a zip
            // archive can hold two entries with one name.
            archive.GetEntry("mivarel.exe.config")!.Delete();
            using var w = new StreamWriter(archive.CreateEntry("mivarel.exe.config").Open());
            w.Write("<configuration><!-- tampered --></configuration>");
        }

        // The meta is rewritten with the tampered zip's real hash, so the whole-zip check passes
        // and only the per-entry manifest check can fail.
        var sha = Convert.ToHexStringLower(System.Security.Cryptography.SHA256.HashData(File.ReadAllBytes(zip)));
        File.WriteAllText(Path.ChangeExtension(zip, ".meta.json"), "{\"zip_sha256\":\"" + sha + "\"}");

        var (exit, output) = sb.Run("--smoke", "--install-dir", sb.App);

        Assert.NotEqual(0, exit);
        Assert.Contains("ZIP entry SHA256 与 manifest 不一致。path=mivarel.exe.config", output);
        // The old config bytes are unchanged, and no pending-update.json is left behind.
        Assert.Equal(before, File.ReadAllBytes(config));
        Assert.False(File.Exists(Path.Combine(sb.App, "pending-update.json")));
    }

    /// <summary>Copies the built installer into the sandbox and puts the site's program zip beside it.</summary>
    private static async Task<string> CopyInstallerWithServedZip(SetupSandbox sb)
    {
        var dir = Path.Combine(sb.Root, "setup");
        Directory.CreateDirectory(dir);
        // Every file in the installer's build folder is copied and Exe then points at the copy, so
        // the downloaded zip sits beside the installer that runs.
        foreach (var f in Directory.GetFiles(Path.GetDirectoryName(sb.Exe)!))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        sb.Exe = Path.Combine(dir, Path.GetFileName(sb.Exe));
        sb.Env["ZENDAVIK_WINUI_SETUP_ALLOW_LOCAL"] = "1";

        using var http = new HttpClient();
        var zip = Path.Combine(dir, "winui_full_1.0.0.zip");
        File.WriteAllBytes(zip, await http.GetByteArrayAsync(PackageSiteFixture.BaseUrl + "winui_full_1.0.0.zip"));
        return zip;
    }
}
