/*
 * Builds the list of board sections to prewarm for a universe. Each spec pairs a money flag and a
 * section with the header label that universe shows for it. A null header is stored as an empty
 * string.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public sealed class FavoriteBoardPrewarmInstallSpec
{
    public FavoriteBoardPrewarmInstallSpec(
        bool money,
        LegacyBoardSection section,
        string header)
    {
        Money = money;
        Section = section;
        Header = header ?? string.Empty;
    }

    public bool Money { get; }

    public LegacyBoardSection Section { get; }

    public string Header { get; }
}

public static class FavoriteBoardPrewarmPlanPresenter
{
    public static IReadOnlyList<FavoriteBoardPrewarmInstallSpec> Build(ChromeNavUniverse universe)
    {
        var plan = new List<FavoriteBoardPrewarmInstallSpec>(2)
        {
            new(
                false,
                LegacyBoardSection.RecentUpdateNonMoney,
                ChromeNavUniversePresenter.ResolveSectionDisplayLabel(
                    universe,
                    LegacyBoardSection.RecentUpdateNonMoney))
        };

        // Only Public and Collective also prewarm the money section. Shared or any other universe
        // gets a single non-money spec, so the list holds at most two entries.
        if (universe is ChromeNavUniverse.Public or ChromeNavUniverse.Collective)
        {
            plan.Add(new FavoriteBoardPrewarmInstallSpec(
                true,
                LegacyBoardSection.RecentUpdateMoney,
                ChromeNavUniversePresenter.ResolveSectionDisplayLabel(
                    universe,
                    LegacyBoardSection.RecentUpdateMoney)));
        }

        return plan;
    }
}
