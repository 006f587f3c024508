/*
 * Counts pages by rounding up, e.g. 101 items at 20 per page gives 6 pages. Progress percentages
 * are clamped to 0–100, and a zero total counts as complete.
 */
namespace Mivarel.Presentation;

public static class BootstrapPagingPresenter
{
    public static int ResolveTotalPages(int total, int pageSize)
    {
        if (total <= 0 || pageSize <= 0)
        {
            return 0;
        }

        return (int)Math.Ceiling(total / (double)pageSize);
    }

    public static double ResolveProgressPercent(int completed, int total)
    {
        if (total <= 0)
        {
            return 100d;
        }

        var percent = completed * 100d / total;
        return percent > 100d ? 100d : percent < 0d ? 0d : percent;
    }
}
