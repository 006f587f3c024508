namespace Mivarel.Presentation;

/// <summary>
/// Interval-return bucket filter of smart pick; the name goes into chip keys.
/// </summary>
public enum FundSmartPickReturnBucket
{
    All,
    Lt0,
    From0To20,
    From20To50,
    From50To100,
    Ge100,
    Custom
}
