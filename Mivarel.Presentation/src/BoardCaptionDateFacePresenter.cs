/*
 * Maps a legacy board section to the date face its caption uses. MoneyFlow, HotIndustry and
 * HotConcept map to Money, and Mint maps to GuZhi. Every other section, including any added later,
 * falls back to Latest.
 */
using Mivarel.Application;
using NavStore = Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public static class BoardCaptionDateFacePresenter
{
    public static BoardCaptionDateFace Resolve(NavStore.LegacyBoardSection section)
        => section switch
        {
            NavStore.LegacyBoardSection.MoneyFlow or NavStore.LegacyBoardSection.HotIndustry or NavStore.LegacyBoardSection.HotConcept
                => BoardCaptionDateFace.Money,
            NavStore.LegacyBoardSection.Mint => BoardCaptionDateFace.GuZhi,
            _ => BoardCaptionDateFace.Latest
        };
}
