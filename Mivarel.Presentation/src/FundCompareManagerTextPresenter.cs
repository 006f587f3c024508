/*
 * Builds one line per manager joined by newlines, or "---" when there are none. Each line is the
 * name, then a space and StarText if StarText is not blank, then SincePrefix and StartDate if
 * StartDate is not blank.
 */
namespace Mivarel.Presentation;

public static class FundCompareManagerTextPresenter
{
    public static string Build(IReadOnlyList<FundCompareManagerLinkVm> managers)
    {
        if (managers.Count == 0)
        {
            return "---";
        }

        return string.Join(
            "\n",
            managers.Select(m =>
            {
                var star = string.IsNullOrWhiteSpace(m.StarText) ? string.Empty : " " + m.StarText;
                var since = string.IsNullOrWhiteSpace(m.StartDate)
                    ? string.Empty
                    : FundCompareManagerTextCopyPresenter.SincePrefix + m.StartDate;
                return m.Name + star + since;
            }));
    }
}
