using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Stable per-action accent colours for toolbar icon tiles (shell chrome).
/// 主窗工具栏图标背景的按钮定色。
/// </summary>
public static class MainChromeToolbarIconAccentPresenter
{
    /// <summary>Gold accent, ARGB opaque.</summary>
    public const uint RatingGoldArgb = 0xFFE8B339;

    /// <summary>Manager / roster accent, ARGB opaque.</summary>
    public const uint ManagerBlueArgb = 0xFF4DA3FF;

    /// <summary>Company accent, ARGB opaque.</summary>
    public const uint CompanyPurpleArgb = 0xFFA78BFA;

    /// <summary>Smart Pick accent, ARGB opaque.</summary>
    public const uint SmartPickGreenArgb = 0xFF3DD68C;

    /// <summary>MIVAREL portfolio report accent, ARGB opaque.</summary>
    public const uint RiskPortfolioVioletArgb = 0xFF9F7BFF;

    /// <summary>Season report accent, ARGB opaque.</summary>
    public const uint SeasonReportAmberArgb = 0xFFE8A838;

    /// <summary>Timer-buy accent, ARGB opaque.</summary>
    public const uint TimerBuyTealArgb = 0xFF4DD0C8;

    /// <summary>Research-report accent, ARGB opaque.</summary>
    public const uint ResearchReportBlueArgb = 0xFF6B9BD1;

    /// <summary>Fund announcement accent, ARGB opaque.</summary>
    public const uint FundAnnouncementTealArgb = 0xFF5BB8A8;

    /// <summary>Heavy-holdings accent, ARGB opaque.</summary>
    public const uint HoldingsCoralArgb = 0xFFFF8A65;

    /// <summary>
    /// Resolves a toolbar icon tile accent by localized action copy.
    /// </summary>
    /// <param name="label">Toolbar button label text.</param>
    /// <param name="argb">Opaque ARGB value when the label is known.</param>
    /// <returns>True when a stable action accent applies.</returns>
    public static bool TryGetActionAccentArgb(
        string? label,
        out uint argb)
    {
        // A null label becomes empty and trimmed, so null, blank and padded labels behave alike.
        // Null or blank matches no action and gets no accent.
        string key = (label ?? string.Empty).Trim();
        // Matches against the current localized copy, not fixed Chinese text, so accents follow
        // the active language. Only these nine actions get an accent; any other label gets 0.
        argb = key switch
        {
            var face when face == MainChromeToolbarIconCopyPresenter.Rating =>
                RatingGoldArgb,
            var face when face == MainChromeToolbarIconCopyPresenter.Manager =>
                ManagerBlueArgb,
            var face when face == MainChromeToolbarIconCopyPresenter.Company =>
                CompanyPurpleArgb,
            var face
                when face == MainChromeToolbarIconCopyPresenter.SmartPick =>
                SmartPickGreenArgb,
            var face when face == MainChromeToolbarIconCopyPresenter.Portfolio =>
                RiskPortfolioVioletArgb,
            var face
                when face == MainChromeToolbarIconCopyPresenter.SeasonReport =>
                SeasonReportAmberArgb,
            var face when face == MainChromeToolbarIconCopyPresenter.TimerBuy =>
                TimerBuyTealArgb,
            var face
                when face == MainChromeToolbarIconCopyPresenter.ResearchReport =>
                ResearchReportBlueArgb,
            var face
                when face == MainChromeToolbarIconCopyPresenter.HeavyHoldings =>
                HoldingsCoralArgb,
            _ => 0u,
        };
        // 0 works as "no accent" because every defined accent has alpha 0xFF and so can never be
        // 0. A new accent must also be non-zero, or it will read as missing.
        return argb != 0u;
    }
}
