/*
 * Describes one keypad search entry: a fund, company, manager, index or listed security, with its
 * pinyin keys and its display strings. Every derived string is computed from the positional
 * members.
 */
namespace Mivarel.Presentation;

public sealed record FundKeypadEntry(
    string Code,
    string Name,
    string PinyinAbbreviation,
    FundKeypadKind Kind = FundKeypadKind.Fund,
    string? SecondaryHint = null,
    string PinyinFull = "",
    string PinyinAlternateKeysText = "")
{
    /// <summary>
    /// Alternate keys are split on '|' once, when the entry is built, and empty text gives an empty
    /// list. Empty segments from doubled or trailing separators are kept.
    /// </summary>
    public IReadOnlyList<string> PinyinAlternateKeys { get; } =
        string.IsNullOrEmpty(PinyinAlternateKeysText)
            ? Array.Empty<string>()
            : PinyinAlternateKeysText.Split('|');
    /// <summary>
    /// Code is left-aligned in 8 columns and Name in 20. Longer values are not cut and push the
    /// columns after them along.
    /// </summary>
    public string LineText => $"{Code,-8}{Name,-20}{PinyinAbbreviation}";
    public string DisplayText => string.IsNullOrWhiteSpace(SecondaryHint)
        ? $"{Code}  {Name}"
        : $"{Code}  {Name}  {SecondaryHint}";

    /// <summary>
    /// Fund and any unlisted kind both get the default fund label.
    /// </summary>
    public string KindLabel => Kind switch
    {
        FundKeypadKind.Company => "公司",
        FundKeypadKind.Manager => "经理",
        FundKeypadKind.Index => "指数",
        FundKeypadKind.Listed => "场内",
        _ => "基金"
    };
}
