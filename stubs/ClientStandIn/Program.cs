// Stand-in for the desktop client (mivarel.exe), whose window shell is not in this code: it only
// leaves a marker that it was launched, so the installer's launch step can be seen to work.
using System;
using System.IO;

namespace Mivarel.ClientStandIn;

internal static class Program
{
    private static int Main(string[] args)
    {
        // launched.txt beside the exe: UTC timestamp and the arguments it was started with.
        var marker = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "launched.txt");
        File.AppendAllText(marker, DateTime.UtcNow.ToString("o") + " " + string.Join(" ", args) + Environment.NewLine);
        return 0;
    }
}
