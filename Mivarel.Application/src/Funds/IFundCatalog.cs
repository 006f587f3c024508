/*
 * In-memory catalog of fund names, meta, profiles and companies. Replace methods load each set
 * whole, MarkReady sets the IsReady flag, and Reset empties the catalog again.
 */
namespace Mivarel.Application.Funds;

public interface IFundCatalog
{
    bool IsReady { get; }
    int NameCount { get; }
    int MetaCount { get; }
    int ProfileCount { get; }
    IReadOnlyList<FundCompanyOption> Companies { get; }
    /// <summary>
    /// Lookups by fund code report a miss through the bool result.
    /// </summary>
    bool TryGetName(string fundCode, out string name);
    bool TryGetMeta(string fundCode, out FundCatalogMeta meta);
    bool TryGetProfile(string fundCode, out FundCatalogProfile profile);
    IReadOnlyList<string> EnumerateCodes();
    /// <summary>
    /// Caps the returned codes at maxCount and reports through truncated whether any were left out.
    /// </summary>
    IReadOnlyList<string> TakeCodes(int maxCount, out bool truncated);
    void ReplaceNames(IReadOnlyDictionary<string, string> names);
    void ReplaceMeta(IReadOnlyDictionary<string, FundCatalogMeta> meta);
    void ReplaceProfiles(IReadOnlyDictionary<string, FundCatalogProfile> profiles);
    void ReplaceCompanies(IReadOnlyList<FundCompanyOption> companies);
    void MarkReady();
    void Reset();
}
