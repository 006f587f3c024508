/*
 * Maps a tier text produced by the company analysis grades to a fully opaque ARGB color.
 */
namespace Mivarel.Presentation;

public static class FundDetailCompanyTierColorPresenter
{
    public static (byte A, byte R, byte G, byte B) ResolveArgb(string tierText)
    {
        if (tierText == FundDetailCompanyAnalysisCopyPresenter.GradeExcellent)
        {
            return (255, 212, 175, 55);
        }

        if (tierText == FundDetailCompanyAnalysisCopyPresenter.GradeGood)
        {
            return (255, 107, 203, 119);
        }

        if (tierText == FundDetailCompanyAnalysisCopyPresenter.GradeMedium)
        {
            return (255, 232, 184, 74);
        }

        // GradeImprove and any unrecognized text fall through to this fallback color.
        return (255, 160, 160, 160);
    }
}
