// Example: plays the desktop client's shell at start (its window shell is not in this code).
namespace Mivarel.Examples.NavReturns;

internal static class Program
{
    /// <summary><c>NavReturns &lt;fund code&gt; &lt;as-of yyyyMMdd&gt;</c></summary>
    private static int Main(string[] args) =>
        NavReturnsExample.Run(
            args,
            AppContext.BaseDirectory,
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Console.Out);
}
