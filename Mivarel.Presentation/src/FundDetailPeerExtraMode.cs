namespace Mivarel.Presentation;

/// <summary>
/// Extra column shown in the similar-funds (相类似基金) list.
/// </summary>
public enum FundDetailPeerExtraMode
{
    None,
    CompanyShort,
    SetupDate,
    RatingStar,
    LatestShare
}
