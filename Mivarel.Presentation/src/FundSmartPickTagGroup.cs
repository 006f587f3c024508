namespace Mivarel.Presentation;

/// <summary>
/// Group of a smart-pick tag.
/// </summary>
public enum FundSmartPickTagGroup
{
    Strategy,
    MainType,
    Extra
}
