/*
 * An in-memory fund catalogue for tests, backed by a code-to-(name, type) dictionary that is fixed
 * when the catalogue is built. Lookups and counts read that dictionary, and the replace, mark and
 * reset members change nothing.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Tests;

/// <summary>Fake of the host-supplied fund catalogue: code → (name, invest type).</summary>
internal sealed class FundsFakeCatalog(Dictionary<string, (string Name, string Type)> funds) : IFundCatalog
{
    /// <summary>
    /// Always reports ready, so consumers never wait for loading.
    /// </summary>
    public bool IsReady => true;
    public int NameCount => funds.Count;
    public int MetaCount => funds.Count;
    public int ProfileCount => 0;
    public IReadOnlyList<FundCompanyOption> Companies => [];
    public bool TryGetName(string fundCode, out string name)
    {
        var found = funds.TryGetValue(fundCode, out var f);
        name = found ? f.Name : string.Empty;
        return found;
    }
    public bool TryGetMeta(string fundCode, out FundCatalogMeta meta)
    {
        var found = funds.TryGetValue(fundCode, out var f);
        // Meta carries only the type; its second value is always null.
        meta = found ? new FundCatalogMeta(f.Type, null) : default;
        return found;
    }
    /// <summary>
    /// No profiles are held, so every profile lookup fails.
    /// </summary>
    public bool TryGetProfile(string fundCode, out FundCatalogProfile profile) { profile = default; return false; }
    public IReadOnlyList<string> EnumerateCodes() => funds.Keys.ToList();
    public IReadOnlyList<string> TakeCodes(int maxCount, out bool truncated) { truncated = false; return funds.Keys.Take(maxCount).ToList(); }
    /// <summary>
    /// Replace and reset calls are ignored, so the catalogue keeps the funds it was built with.
    /// </summary>
    public void ReplaceNames(IReadOnlyDictionary<string, string> names) { }
    public void ReplaceMeta(IReadOnlyDictionary<string, FundCatalogMeta> meta) { }
    public void ReplaceProfiles(IReadOnlyDictionary<string, FundCatalogProfile> profiles) { }
    public void ReplaceCompanies(IReadOnlyList<FundCompanyOption> companies) { }
    public void MarkReady() { }
    public void Reset() { }
}
