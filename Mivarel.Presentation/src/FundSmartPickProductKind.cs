namespace Mivarel.Presentation;

/// <summary>
/// Product tag in smart pick (智能选基).
/// </summary>
public enum FundSmartPickProductKind
{
    Mivarel,
    Lof,
    MivarelLink,
    IndexStyle
}
