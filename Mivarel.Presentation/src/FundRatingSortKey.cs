namespace Mivarel.Presentation;

/// <summary>
/// Sort order of the fund-rating list.
/// </summary>
public enum FundRatingSortKey
{
    StarDesc,
    CagrDesc,
    DrawdownAsc,
    SharpeDesc,
    PeerAsc
}
