/*
 * Holds one fund's master attributes as an immutable positional record that compares by value.
 */
namespace Mivarel.Domain.NavStore;

public sealed record FundMasterRow(
    string FundCode,
    string FundName,
    string InvestType,
    string InvestStyle,
    bool IsMoney,
    string DelNo,
    int? EndDate,
    long Revision,
    long UpdatedAt);
