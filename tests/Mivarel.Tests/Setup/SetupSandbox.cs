using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Mivarel.Tests;

/// <summary>All installer tests share one package-site stand-in on 127.0.0.1:8812 and run one after another.</summary>
[CollectionDefinition(Name)]
public sealed class SetupCollection : ICollectionFixture<PackageSiteFixture>
{
    public const string Name = "Setup against the package site";
}

/// <summary>Starts stubs/PackageSite once (it packs and serves the program and data packages) and stops it at the end.</summary>
public sealed class PackageSiteFixture : IDisposable
{
    public const string BaseUrl = "http://127.0.0.1:8812/download/";
    private readonly Process _site;

    public PackageSiteFixture()
    {
        var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        psi.ArgumentList.Add(SetupSandbox.Built("PackageSite", "stubs/PackageSite/bin/Debug/net10.0/PackageSite.dll"));
        _site = Process.Start(psi)!;
        var ready = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        var log = new System.Text.StringBuilder();
        _site.OutputDataReceived += (_, e) =>
        {
            lock (log) log.AppendLine(e.Data);
            if (e.Data is null || e.Data.StartsWith("READY", StringComparison.Ordinal)) ready.TrySetResult(e.Data is not null);
        };
        _site.ErrorDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
        _site.BeginOutputReadLine();
        _site.BeginErrorReadLine();
        if (!ready.Task.Wait(TimeSpan.FromSeconds(120)) || !ready.Task.Result)
        {
            Dispose();
            throw new InvalidOperationException("package site stand-in did not start:\n" + log);
        }
    }

    public void Dispose()
    {
        try { _site.Kill(entireProcessTree: true); _site.WaitForExit(10_000); } catch (InvalidOperationException) { }
        _site.Dispose();
    }
}

/// <summary>
/// One temp folder per test: HOME (LocalAppData, the mono registry, logs), TMPDIR, the install dir;
/// runs the built installer under mono, or a bash script under xvfb-run with xdotool helpers.
/// </summary>
public sealed class SetupSandbox : IDisposable
{
    /// <summary>
    /// bash helpers: win TITLE waits for a top-level window; press TITLE BUTTON clicks a message-box
    /// button until its box is gone (a click that comes before the box takes input is lost).
    /// </summary>
    public const string Xdo = """
        win() { for i in $(seq 1 160); do for w in $(xdotool search --name . 2>/dev/null); do
          [ "$(xdotool getwindowname $w 2>/dev/null)" = "$1" ] && { echo $w; return 0; }; done; sleep 0.25; done; return 1; }
        press() { w=$(win "$1") || return 1; for t in $(seq 1 20); do sleep 0.3
          b=$(xdotool search --name "^$2\$" 2>/dev/null | sort -n | tail -1)
          [ -n "$b" ] && xdotool mousemove --window "$b" 5 5 click 1 2>/dev/null
          sleep 0.3; xdotool getwindowname $w >/dev/null 2>&1 || return 0; done; return 1; }
        waitfile() { for i in $(seq 1 240); do [ -f "$1" ] && return 0; sleep 0.25; done; return 1; }

        """;

    public SetupSandbox()
    {
        Root = Directory.CreateTempSubdirectory("mivarel-setup-").FullName;
        Directory.CreateDirectory(Path.Combine(Root, "tmp"));
        Env = new Dictionary<string, string?>
        {
            ["HOME"] = Home,
            ["XDG_DATA_HOME"] = Path.Combine(Home, ".local", "share"),
            ["XDG_CONFIG_HOME"] = Path.Combine(Home, ".config"),
            ["TMPDIR"] = Path.Combine(Root, "tmp"),
            ["DISPLAY"] = null,
            ["MONO_IOMAP"] = "all",
            ["ZENDAVIK_SETUP_SKIP_OS_CHECK"] = "1",
            ["ZENDAVIK_SETUP_ALLOW_DIRECT_HTTP"] = "1",
            ["ZENDAVIK_WINUI_SETUP_ALLOW_LOCAL"] = null,
            ["MIVAREL88_SETUP_DATA_ROOT"] = null,
            ["MIVAREL88_SETUP_LATEST_URL"] = PackageSiteFixture.BaseUrl + "latest.json",
            ["MIVAREL88_NAV_LATEST_URL"] = PackageSiteFixture.BaseUrl + "data/latest.json",
        };
    }

    public string Root { get; }

    public string Home => Path.Combine(Root, "home");

    public string App => Path.Combine(Root, "app");

    public string LocalRoot => Path.Combine(Home, ".local", "share", "MIVAREL88");

    public string Data => Path.Combine(LocalRoot, "data");

    /// <summary>The file behind HKCU\...\Uninstall\MIVAREL88WinUI under mono.</summary>
    public string UninstallEntry => Path.Combine(Home, ".mono", "registry", "CurrentUser", "software", "microsoft",
        "windows", "currentversion", "uninstall", "mivarel88winui", "values.xml");

    public Dictionary<string, string?> Env { get; }

    public string Exe { get; set; } = Built("Mivarel.WinUiSetup", "Mivarel.WinUiSetup/bin/Debug/net48/Mivarel.WinUiSetup.exe");

    public (int Exit, string Output) Run(params string[] args) => Start("mono", [Exe, .. args]);

    /// <summary>Runs "$EXE" (or <paramref name="script"/>, which may use $EXE and the xdotool helpers) on a fresh Xvfb display.</summary>
    public (int Exit, string Output) RunOnDisplay(string? script, params string[] args) =>
        Start("xvfb-run", ["-a", "-s", "-screen 0 1024x768x24", "bash", "-c", Xdo + (script ?? "mono \"$EXE\" \"$@\""), "setup", .. args]);

    /// <summary>A build output: beside the tests in an artifacts folder, else the project's own bin folder.</summary>
    public static string Built(string project, string repoRelative)
    {
        var artifacts = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", project, "debug", Path.GetFileName(repoRelative)));
        return File.Exists(artifacts) ? artifacts : Path.Combine(RepoRoot(), repoRelative);
    }

    public void Dispose()
    {
        try { Directory.Delete(Root, recursive: true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }

    private (int Exit, string Output) Start(string file, string[] args)
    {
        var psi = new ProcessStartInfo(file) { WorkingDirectory = Root, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var a in args) psi.ArgumentList.Add(a);
        foreach (var (k, v) in Env)
        {
            if (v is null) psi.Environment.Remove(k); else psi.Environment[k] = v;
        }

        psi.Environment["EXE"] = Exe;
        using var p = Process.Start(psi)!;
        var stdout = p.StandardOutput.ReadToEndAsync();
        var stderr = p.StandardError.ReadToEndAsync();
        if (!p.WaitForExit(180_000))
        {
            p.Kill(entireProcessTree: true);
            throw new TimeoutException($"{file} {string.Join(' ', args)} did not finish:\n{stdout.Result}{stderr.Result}");
        }

        return (p.ExitCode, stdout.Result + stderr.Result);
    }

    private static string RepoRoot([CallerFilePath] string here = "")
    {
        var dir = Path.GetDirectoryName(here);
        while (dir is not null && !File.Exists(Path.Combine(dir, "Mivarel.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir ?? throw new DirectoryNotFoundException("Mivarel.sln not found above " + here);
    }
}
