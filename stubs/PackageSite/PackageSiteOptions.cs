// Stand-in for the package download site, which cannot be had here: its command line.
namespace Mivarel.Stubs.PackageSite;

/// <summary>
/// <c>[--port 8812] [--program DIR] [--data DIR] [--hist-src DIR] [--app-version 1.0.0] [--data-version V]</c>.
/// Defaults sit beside this program: <c>client/</c> (the stand-in desktop client), <c>data/</c> and
/// <c>data-src/</c> (history as CSV); the history sources default to <c>data-src</c> beside the data folder.
/// </summary>
internal sealed class PackageSiteOptions
{
    public int Port { get; private set; } = 8812;

    public string ProgramDir { get; private set; } = Path.Combine(AppContext.BaseDirectory, "client");

    public string DataDir { get; private set; } = Path.Combine(AppContext.BaseDirectory, "data");

    public string? HistSrcDir { get; private set; }

    public string AppVersion { get; private set; } = "1.0.0";

    public string DataVersion { get; private set; } = "20240315";

    public static PackageSiteOptions Parse(string[] args)
    {
        var o = new PackageSiteOptions();
        for (var i = 0; i < args.Length; i++)
        {
            var name = args[i];
            if (i + 1 >= args.Length)
                throw new ArgumentException("missing value after " + name);
            var value = args[++i];
            switch (name)
            {
                case "--port": o.Port = int.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                case "--program": o.ProgramDir = Path.GetFullPath(value); break;
                case "--data": o.DataDir = Path.GetFullPath(value); break;
                case "--hist-src": o.HistSrcDir = Path.GetFullPath(value); break;
                case "--app-version": o.AppVersion = value; break;
                case "--data-version": o.DataVersion = value; break;
                default: throw new ArgumentException("unknown option " + name);
            }
        }

        o.HistSrcDir ??= Path.Combine(Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(o.DataDir)) ?? ".", "data-src");
        return o;
    }
}
