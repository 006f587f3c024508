/*
 * Article block kinds, and a client that fetches an article's raw HTML by its href.
 */
namespace Mivarel.Application.Funds;

public enum ResearchArticleBlockKind
{
    Heading = 0,
    Paragraph = 1,
    /// <summary>导语段。</summary>
    Lead = 2,
}

public interface IResearchArticleClient
{
    Task<string> FetchHtmlAsync(string href, CancellationToken cancellationToken);
}
