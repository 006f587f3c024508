namespace Mivarel.Application.Funds;

/// <summary>
/// View model for the 基金公司「公募基金管理公司规模排名」 list.
///   <para><see cref="Segment"/> and <see cref="NavStatus"/> identify the
///   partition the <see cref="Rows"/> belong to.</para>
///   <para><see cref="InactiveTotal"/> is the row count shown on the
///   inactive tab; <see cref="AumAsOfLabel"/> is the formatted as-of date of
///   the figures, or null when there is none.</para>
/// </summary>
public sealed record FundCompanyListSnapshot(
    FundCompanyListSegment Segment,
    FundCompanyNavStatus NavStatus,
    string Label,
    bool ShowInactiveTab,
    int InactiveTotal,
    IReadOnlyList<FundCompanyRow> Rows,
    string? AumAsOfLabel,
    DateTimeOffset LoadedAt);
