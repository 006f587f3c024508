/*
 * Maps FundAnnouncementUniverse to and from its tag string and to its display label. Both switches
 * fall back to Public, so any unrecognised tag or value ends up shown with the public label.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 把 <see cref="FundAnnouncementUniverse"/> 映射成展示侧字符串。
/// </summary>
public static class FundAnnouncementUniversePresenter
{
    /// <summary>按枚举名（大小写敏感）映射回 <see cref="FundAnnouncementUniverse"/>；未知 tag 视为 Public。</summary>
    public static FundAnnouncementUniverse ParseTag(string tag)
        => tag switch
        {
            nameof(FundAnnouncementUniverse.Collective) => FundAnnouncementUniverse.Collective,
            nameof(FundAnnouncementUniverse.Private) => FundAnnouncementUniverse.Private,
            _ => FundAnnouncementUniverse.Public,
        };

    /// <summary>
    /// Any value other than Collective or Private, including an undefined numeric value, gets the
    /// Public label.
    /// </summary>
    public static string ResolveLabel(FundAnnouncementUniverse universe)
        => universe switch
        {
            FundAnnouncementUniverse.Collective => FundAnnouncementUniverseCopyPresenter.Collective,
            FundAnnouncementUniverse.Private => FundAnnouncementUniverseCopyPresenter.Private,
            _ => FundAnnouncementUniverseCopyPresenter.Public,
        };
}
