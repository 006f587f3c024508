// Stand-in for the package download site, which cannot be had here: packs the packages on start, then serves them.
namespace Mivarel.Stubs.PackageSite;

internal static class Program
{
    private static async Task<int> Main(string[] args)
    {
        PackageSiteOptions options;
        try
        {
            options = PackageSiteOptions.Parse(args);
        }
        catch (Exception ex) when (ex is ArgumentException or FormatException)
        {
            Console.Error.WriteLine(ex.Message);
            Console.Error.WriteLine("usage: PackageSite [--port 8812] [--program DIR] [--data DIR] [--hist-src DIR] [--app-version 1.0.0] [--data-version V]");
            return 2;
        }

        var baseUrl = $"http://127.0.0.1:{options.Port}/download/";
        // The port is taken first, so a second stand-in on the same port stops here before it touches the
        // site folder of the first.
        System.Net.HttpListener listener;
        try
        {
            listener = PackageSiteServer.Listen(options.Port);
        }
        catch (System.Net.HttpListenerException ex)
        {
            Console.Error.WriteLine($"cannot listen on 127.0.0.1:{options.Port}: {ex.Message}");
            return 1;
        }

        // Everything served is written afresh under one temp folder per port, laid out as the URLs below /download/.
        var siteDir = Path.Combine(Path.GetTempPath(), $"mivarel-package-site-{options.Port}");
        if (Directory.Exists(siteDir))
            Directory.Delete(siteDir, recursive: true);
        Directory.CreateDirectory(siteDir);

        ProgramPackagePacker.Pack(options.ProgramDir, options.AppVersion, siteDir, baseUrl);
        DataPackagePacker.Pack(options.DataDir, options.HistSrcDir!, options.DataVersion, siteDir, baseUrl + "data/");

        using (listener)
            await PackageSiteServer.RunAsync(listener, siteDir, baseUrl).ConfigureAwait(false);
        return 0;
    }
}
