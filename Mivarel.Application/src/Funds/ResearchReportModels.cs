namespace Mivarel.Application.Funds;

using System.Collections.Generic;

/// <summary>
/// One row on a fund's research report list page (cid).
/// </summary>
public sealed record ResearchReportListRow(
    int Jid,
    string Title,
    string Source,
    string PublishDate,
    string Href);

/// <summary>
/// One list page for cid.
/// </summary>
public sealed record ResearchReportListPage(
    int Cid,
    IReadOnlyList<ResearchReportListRow> Rows,
    int Total,
    int PageIndex,
    int PageSize,
    int TotalPages);

/// <summary>
/// Plain-text block extracted from a research article body.
/// </summary>
public sealed record ResearchArticleBlock(ResearchArticleBlockKind Kind, string Text);

/// <summary>
/// HasComplexLayout flags bodies that the plain-text Blocks may not fully represent.
/// </summary>
public sealed record ResearchArticleContent(
    string Title,
    string Source,
    string PublishDate,
    IReadOnlyList<ResearchArticleBlock> Blocks,
    bool HasComplexLayout);
