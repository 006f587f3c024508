namespace Mivarel.Presentation;

/// <summary>
/// Fund-manager list universe: public funds (F), securities/asset management (Q), private (S).
/// </summary>
public enum FundManagerUniverseFilter
{
    PublicF,
    QsQ,
    PrivateS
}
