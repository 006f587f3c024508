/*
 * Checks the download-source gate from outside. An HTTPS setup-package URI on an allowlisted host
 * comes back as a parsed Uri, while any other host throws InvalidDataException. A plain-HTTP
 * direct URI must have port 8812 and a /download/ path.
 */
using Mivarel.Application.Security;

namespace Mivarel.Tests;

// The download-source gate of setup packages.
public class PackageSourceGateTests
{
    [Fact]
    public void SetupPackageUri_AcceptsAllowlistedHttps_RefusesOtherHosts()
    {
        var uri = PackageDownloadSourceGate.EnsureTrustedSetupPackageUri("https://cdn.fundpkg.example/winui/latest.json");
        Assert.Equal("cdn.fundpkg.example", uri.Host);

        Assert.Throws<InvalidDataException>(() =>
            PackageDownloadSourceGate.EnsureTrustedSetupPackageUri("https://evil.example/winui/latest.json"));
    }

    [Fact]
    public void DirectHttpShape_NeedsPort8812AndDownloadPrefix()
    {
        Assert.True(PackageDownloadSourceGate.MatchesDirectDownloadOriginShape(new Uri("http://127.0.0.1:8812/download/latest.json")));
        // Port and path are checked separately, and either one failing on its own rejects the URI.
        Assert.False(PackageDownloadSourceGate.MatchesDirectDownloadOriginShape(new Uri("http://127.0.0.1:8813/download/latest.json")));
        Assert.False(PackageDownloadSourceGate.MatchesDirectDownloadOriginShape(new Uri("http://127.0.0.1:8812/other/latest.json")));
    }
}
