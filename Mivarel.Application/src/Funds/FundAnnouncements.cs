/*
 * A string constant for the other-content type, and the announcement universe enum with explicit
 * values 0 to 2.
 */
namespace Mivarel.Application.Funds;

public static class FundAnnouncementContentType
{
    public const string Other = "其他类型";
}

public enum FundAnnouncementUniverse
{
    Public = 0,
    Collective = 1,
    Private = 2,
}
