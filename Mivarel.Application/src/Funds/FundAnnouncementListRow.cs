namespace Mivarel.Application.Funds;

/// <summary>
/// 基金公告列表行（展示模型）。
/// </summary>
/// <param name="Jid">公告记录 ID。</param>
/// <param name="Title">公告标题。</param>
/// <param name="PublishDate">发布日期。</param>
/// <param name="FundCode">基金代码。</param>
/// <param name="FundName">基金简称。</param>
/// <param name="ContentType">内容栏目名。</param>
/// <param name="Href">公告正文 URL。</param>
public sealed record FundAnnouncementListRow(
    int Jid,
    string Title,
    string PublishDate,
    string FundCode,
    string FundName,
    string ContentType,
    string Href);
