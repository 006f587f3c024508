/*
 * Recent feed lanes, and a client that pages announcements by universe and research reports by
 * cid. It reuses the page types of the announcement and research list clients.
 */
namespace Mivarel.Application.Funds;

public enum RecentFeedLane
{
    AnnF = 0,
    AnnQ = 1,
    AnnS = 2,
    Jjb16 = 3,
    Jjb29 = 4,
}

public interface IRecentFeedClient
{
    Task<FundAnnouncementListPage> FetchAnnouncementPageAsync(FundAnnouncementUniverse universe, int page, int pageSize, CancellationToken cancellationToken);
    Task<ResearchReportListPage> FetchResearchPageAsync(int cid, int page, int pageSize, CancellationToken cancellationToken);
}
