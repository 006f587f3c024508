/*
 * Drives the built installer end to end through SetupSandbox. Command-line jobs run directly under
 * mono, while wizard, uninstall and post-install jobs run on a fresh virtual display where bash
 * scripts click windows with xdotool. Every test belongs to the setup collection, so they share
 * the one package site that the fixture starts and run one after another. Each sandbox has its own
 * temp root, HOME and install folder. Assertions check the files the installer leaves behind or
 * removes.
 */
namespace Mivarel.Tests;

// The installer's jobs, each run from its start under mono against the package-site stand-in.
[Collection(SetupCollection.Name)]
public class SetupJobTests
{
    [Fact]
    public void Smoke_InstallsProgramAndData_Exit2WhenNoSiteAnswers()
    {
        using var sb = new SetupSandbox();
        // The installer's combined output is passed as the assertion message, so a failure shows
        // its log.
        var (exit, output) = sb.Run("--smoke", "--install-dir", sb.App);

        Assert.True(exit == 0, output);
        Assert.Contains("SMOKE_OK", output);
        Assert.True(File.Exists(Path.Combine(sb.App, "mivarel.exe")));
        Assert.Contains("\"version\"", File.ReadAllText(Path.Combine(sb.App, "installed.json")));
        // The data goes under the LocalAppData side inside the sandbox HOME, not into the install
        // folder.
        Assert.True(File.Exists(Path.Combine(sb.Data, "active.json")));

        // Nothing listens on 127.0.0.2: the same as the site being stopped.
        sb.Env["MIVAREL88_SETUP_LATEST_URL"] = "http://127.0.0.2:8812/download/latest.json";
        (exit, output) = sb.Run("--smoke", "--install-dir", Path.Combine(sb.Root, "app2"));
        // The URL keeps port 8812 and the /download/ path that MatchesDirectDownloadOriginShape
        // requires, and the expected result is exit code 2 with SMOKE_FAIL locate package.
        Assert.True(exit == 2, output);
        Assert.Contains("SMOKE_FAIL locate package", output);
    }

    [Fact]
    public void SilentInstall_RegistersUninstall_PreparesData_Launches()
    {
        using var sb = new SetupSandbox();
        // With no script, the installer runs on the display with only these arguments and no
        // clicks, so it has to finish unattended.
        var (exit, output) = sb.RunOnDisplay(null, "--install-dir", sb.App, "--launch");

        Assert.True(exit == 0, output);
        Assert.True(File.Exists(Path.Combine(sb.App, "installed.json")), output);
        // The uninstall entry is the mono registry file, which must mention the install path.
        Assert.Contains(sb.App, File.ReadAllText(sb.UninstallEntry));
        Assert.True(File.Exists(Path.Combine(sb.App, "lorsatia.exe")));
        Assert.True(File.Exists(Path.Combine(sb.Data, "active.json")));
        // The launch runs separately from the installer, so the test polls up to 20 seconds for
        // launched.txt.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(sb.App, "launched.txt")), 20_000), "mivarel.exe was not launched");
    }

    [Fact]
    public void Wizard_PathPage_Install_DonePage_FinishLaunches()
    {
        using var sb = new SetupSandbox();
        // Type the folder into the path box, "安装" (primary button), wait for the data, then "完成" on the
        // same spot (disabled until the done page shows) with the launch box pre-checked.
        var script = """
            mono "$EXE" & pid=$!
            w=$(win "基金大师") || exit 11; sleep 3
            xdotool mousemove --window $w 200 143 click 1 key ctrl+a type "$1"
            xdotool mousemove --window $w 492 317 click 1
            waitfile "$2/active.json" || { kill $pid; exit 12; }
            for i in $(seq 1 60); do sleep 0.5; kill -0 $pid 2>/dev/null || break; xdotool mousemove --window $w 492 317 click 1 2>/dev/null; done
            wait $pid
            """;
        // The script receives App as $1 and Data as $2, and exit codes 11 and 12 separate a
        // missing window from missing data.
        var (exit, output) = sb.RunOnDisplay(script, sb.App, sb.Data);

        Assert.True(exit == 0, output);
        Assert.True(File.Exists(Path.Combine(sb.App, "installed.json")));
        Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(sb.App, "launched.txt")), 20_000), "完成 did not launch mivarel.exe");
    }

    [Fact]
    public void PostInstall_RevokesTheBackupOnlyForTheInstalledVersion()
    {
        using var sb = new SetupSandbox();
        // A second install over the first leaves the previous files in app.prev.
        Assert.Equal(0, sb.Run("--smoke", "--install-dir", sb.App).Exit);
        Assert.Equal(0, sb.Run("--smoke", "--install-dir", sb.App).Exit);
        var prev = Path.Combine(sb.App, "app.prev");
        Assert.True(Directory.Exists(prev));

        // A post-install run for 9.9.9, which is not the installed version, must leave app.prev in
        // place.
        Assert.Equal(0, sb.RunOnDisplay(null, "--post-install", "--version", "9.9.9", "--install-dir", sb.App).Exit);
        Assert.True(Directory.Exists(prev));

        // The test expects 1.0.0 to be the installed version, so only this run removes the backup
        // and keeps the program files.
        var (exit, output) = sb.RunOnDisplay(null, "--post-install", "--version", "1.0.0", "--install-dir", sb.App);
        Assert.True(exit == 0, output);
        Assert.False(Directory.Exists(prev));
        Assert.True(File.Exists(Path.Combine(sb.App, "mivarel.exe")));
    }

    [Fact]
    public void Uninstall_Yes_RemovesProgramEntryDataAndAccount_KeepsLogs()
    {
        using var sb = new SetupSandbox();
        Assert.Equal(0, sb.Run("--smoke", "--install-dir", sb.App).Exit);
        Directory.CreateDirectory(Path.Combine(sb.LocalRoot, "account"));
        File.WriteAllText(Path.Combine(sb.LocalRoot, "account", "session.json"), "{}");
        // This file is not in the manifest, so uninstall has to leave it where it is.
        File.WriteAllText(Path.Combine(sb.App, "user-note.txt"), "not in the manifest");

        // Three dialogs are answered in order, and if any press fails the script kills the
        // installer and exits with 11.
        var script = """
            mono "$EXE" --uninstall & pid=$!
            press "卸载基金大师" Yes && press "卸载选项" Yes && press "卸载基金大师" OK || { kill $pid; exit 11; }
            wait $pid
            """;
        var (exit, output) = sb.RunOnDisplay(script);

        Assert.True(exit == 0, output);
        Assert.False(File.Exists(Path.Combine(sb.App, "mivarel.exe")));
        Assert.False(File.Exists(Path.Combine(sb.App, "installed.json")));
        Assert.True(File.Exists(Path.Combine(sb.App, "user-note.txt")));
        Assert.False(File.Exists(sb.UninstallEntry));
        // Only the logs folder may remain, so the data, account and session files must all be
        // gone.
        Assert.Equal(["logs"], Directory.GetFileSystemEntries(sb.LocalRoot).Select(Path.GetFileName));
    }

    [Fact]
    public void UiPreview_WritesEachPageAsPng()
    {
        using var sb = new SetupSandbox();
        var pages = new[] { "path", "progress", "done", "done_pending" };
        var hashes = new HashSet<string>();
        foreach (var page in pages)
        {
            var png = Path.Combine(sb.Root, $"preview_{page}.png");
            var (exit, output) = sb.RunOnDisplay(null, "--ui-preview", png);

            Assert.True(exit == 0, output);
            var bytes = File.ReadAllBytes(png);
            // The first four bytes are the PNG signature.
            Assert.Equal([0x89, (byte)'P', (byte)'N', (byte)'G'], bytes[..4]);
            // IHDR width/height = the wizard's client size; a blank capture compresses to a few hundred bytes.
            Assert.Equal(560, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)));
            Assert.True(bytes.Length > 5_000, page + " looks blank");
            hashes.Add(Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(bytes)));
        }

        // Four distinct hashes mean every run produced a different image.
        Assert.Equal(pages.Length, hashes.Count);
    }
}
