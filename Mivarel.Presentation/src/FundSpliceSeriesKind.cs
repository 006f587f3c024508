namespace Mivarel.Presentation;

/// <summary>
/// Series type in trend splice (拼接) mode.
/// </summary>
public enum FundSpliceSeriesKind
{
    Fund,
    Index
}
