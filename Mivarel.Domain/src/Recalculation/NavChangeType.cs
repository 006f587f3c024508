namespace Mivarel.Domain.Recalculation;

/// <summary>
/// What changed in a fund's NAV history: a new or corrected NAV, a dividend, or a split.
/// </summary>
public enum NavChangeType
{
    Unknown = 0,
    Nav = 1,
    Dividend = 2,
    Split = 3,
}
