/*
 * Replaces a company name that FundCompanyNameMatcher calls unusable with "---" in a copied state.
 * Any other state is returned as is.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailCompanySanitizePresenter
{
    public static FundDetailState Sanitize(FundDetailState state)
    {
        if (FundCompanyNameMatcher.IsUnusableCompanyDisplayText(state.CompanyText))
        {
            return state with { CompanyText = "---" };
        }

        return state;
    }
}
