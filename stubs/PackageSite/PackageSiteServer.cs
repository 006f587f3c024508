// Stand-in for the package download site, which cannot be had here: serves the packed files on loopback.
using System.Net;

namespace Mivarel.Stubs.PackageSite;

/// <summary>
/// GET/HEAD of <c>/download/&lt;file&gt;</c> for the files packed under the site folder; 404 for anything
/// else. Prints <c>READY &lt;base url&gt;</c> once the packages are packed and runs until the process is killed.
/// </summary>
internal static class PackageSiteServer
{
    public static HttpListener Listen(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        return listener;
    }

    public static async Task RunAsync(HttpListener listener, string siteDir, string baseUrl)
    {
        var files = Directory.EnumerateFiles(siteDir, "*", SearchOption.AllDirectories)
            .ToDictionary(f => "/download/" + Path.GetRelativePath(siteDir, f).Replace('\\', '/'), StringComparer.Ordinal);
        Console.WriteLine("READY " + baseUrl);

        while (true)
        {
            var context = await listener.GetContextAsync().ConfigureAwait(false);
            _ = Task.Run(() => Serve(context, files));
        }
    }

    private static async Task Serve(HttpListenerContext context, Dictionary<string, string> files)
    {
        var request = context.Request;
        var response = context.Response;
        try
        {
            var path = request.Url?.AbsolutePath ?? "";
            var isRead = request.HttpMethod is "GET" or "HEAD";
            if (!isRead || !files.TryGetValue(path, out var file))
            {
                response.StatusCode = isRead ? 404 : 405;
                Console.WriteLine($"{request.HttpMethod} {path} {response.StatusCode}");
                return;
            }

            response.StatusCode = 200;
            response.ContentType = file.EndsWith(".json", StringComparison.Ordinal) ? "application/json" : "application/zip";
            response.ContentLength64 = new FileInfo(file).Length;
            if (request.HttpMethod == "GET")
            {
                await using var fs = File.OpenRead(file);
                await fs.CopyToAsync(response.OutputStream).ConfigureAwait(false);
            }
            Console.WriteLine($"{request.HttpMethod} {path} 200 {response.ContentLength64}");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"{request.HttpMethod} {request.Url?.AbsolutePath} failed: {ex.Message}");
        }
        finally
        {
            response.Close();
        }
    }
}
