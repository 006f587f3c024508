// Stand-in for the package download site, which cannot be had here: SHA-256 and JSON files it publishes.
using System.Security.Cryptography;
using System.Text.Json;

namespace Mivarel.Stubs.PackageSite;

internal static class PackageJson
{
    private static readonly JsonSerializerOptions Options = new() { WriteIndented = true };

    public static string Sha256Hex(byte[] bytes) => Convert.ToHexStringLower(SHA256.HashData(bytes));

    public static string Sha256HexOfFile(string path)
    {
        using var fs = File.OpenRead(path);
        return Convert.ToHexStringLower(SHA256.HashData(fs));
    }

    public static byte[] ToBytes(object value) => JsonSerializer.SerializeToUtf8Bytes(value, Options);

    public static void Write(string path, object value)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllBytes(path, ToBytes(value));
    }
}
