/*
 * Fetches one page of research reports for an int cid, by page number and page size.
 */
namespace Mivarel.Application.Funds;

public interface IResearchReportListClient
{
    Task<ResearchReportListPage> FetchPageAsync(int cid, int page, int pageSize, CancellationToken cancellationToken);
}
