namespace Mivarel.Presentation;

/// <summary>
/// What to do after a remote history load.
/// </summary>
public enum FundDetailTrendHistoryLoadResultAction
{
    ApplyRows,
    MarkFailure
}
