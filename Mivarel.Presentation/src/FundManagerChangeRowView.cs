namespace Mivarel.Presentation;

/// <summary>Pure row shape for new-manager change rows.</summary>
public sealed record FundManagerChangeRowView(
    int? MgrUid,
    string FundCode,
    string FundName,
    string ManagerName,
    string ChangeDateText);
