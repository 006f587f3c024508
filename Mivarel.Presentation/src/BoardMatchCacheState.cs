/*
 * Caches code sets for the company and classification board filters, each paired with the context
 * key it was built for. A caller checks the matching context method before reusing a set; a blank
 * key never matches, so the empty key left after clearing cannot be hit. Each clear method drops a
 * set and its key together.
 */
namespace Mivarel.Presentation;

/// <summary>Active-version cache for fund↔company and fund↔classification board filters.</summary>
public sealed class BoardMatchCacheState
{
    public string CompanyContextKey { get; set; } = string.Empty;
    public HashSet<string>? CompanyCodes { get; set; }

    public string ClassificationContextKey { get; set; } = string.Empty;
    public HashSet<string>? ClassificationCodes { get; set; }

    /// <summary>
    /// An empty set reports false, just like null.
    /// </summary>
    public bool HasCompanyCodes => CompanyCodes is { Count: > 0 };
    public bool HasClassificationCodes => ClassificationCodes is { Count: > 0 };

    public bool MatchesCompanyContext(string key) =>
        !string.IsNullOrWhiteSpace(key)
        && string.Equals(CompanyContextKey, key, StringComparison.Ordinal);

    public bool MatchesClassificationContext(string key) =>
        !string.IsNullOrWhiteSpace(key)
        && string.Equals(ClassificationContextKey, key, StringComparison.Ordinal);

    public void ClearCompany()
    {
        CompanyCodes = null;
        CompanyContextKey = string.Empty;
    }

    public void ClearClassification()
    {
        ClassificationCodes = null;
        ClassificationContextKey = string.Empty;
    }

    public void Clear()
    {
        ClearCompany();
        ClearClassification();
    }
}
