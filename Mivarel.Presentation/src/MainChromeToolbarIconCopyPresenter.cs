/*
 * Supplies the toolbar's button labels: each static property looks its text up through
 * UiMessages.Get with a message key and a Chinese text, and stores nothing, so every read is a
 * fresh lookup. Other presenters compare trimmed labels to these values by exact text: the accent
 * lookup matches Rating, Manager, Company, SmartPick, Portfolio, SeasonReport, TimerBuy,
 * ResearchReport and HeavyHoldings, and the path checks match Compare, SmartPick, GuZhi and
 * Listed.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Localized toolbar icon / accessible copy from shared UiMessages.
/// 主窗工具栏图标与辅助文案的本地化来源。
/// </summary>
public static class MainChromeToolbarIconCopyPresenter
{
    /// <summary>ChromeTbIconHeavyHoldingsStock (zh 重仓股).</summary>
    public static string HeavyHoldingsStock
    {
        get
        {
            // This key is distinct from HeavyHoldings; only HeavyHoldings drives an accent colour,
            // while the glyph switch gives both Chinese texts the same icon.
            return UiMessages.Get(
                "ChromeTbIconHeavyHoldingsStock",
                "重仓股");
        }
    }

    /// <summary>ChromeTbIconGuZhi (zh 估值).</summary>
    public static string GuZhi
    {
        get
        {
            // UsesGuZhiSparkPath matches this value, and the glyph switch sends the same Chinese
            // text to the spark path marker instead of a font glyph.
            return UiMessages.Get(
                "ChromeTbIconGuZhi",
                "估值");
        }
    }

    /// <summary>ChromeTbIconCompany (zh 公司).</summary>
    public static string Company
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconCompany",
                "公司");
        }
    }

    /// <summary>ChromeTbIconAnnouncement (zh 公告).</summary>
    public static string Announcement
    {
        get
        {
            // No accent case compares against this label, so TryGetActionAccentArgb returns false
            // for it.
            return UiMessages.Get(
                "ChromeTbIconAnnouncement",
                "公告");
        }
    }

    /// <summary>ChromeTbIconNav (zh 净值).</summary>
    public static string Nav
    {
        get
        {
            // ResolveGlyph matches the literal 净值 rather than this property, so the glyph found
            // depends on the returned text equalling that literal.
            return UiMessages.Get(
                "ChromeTbIconNav",
                "净值");
        }
    }

    /// <summary>ChromeTbIconListed (zh 场内).</summary>
    public static string Listed
    {
        get
        {
            // Equality with this value makes UsesListedExchangePath true, telling the shell to
            // draw its exchange-listed path.
            return UiMessages.Get(
                "ChromeTbIconListed",
                "场内");
        }
    }

    /// <summary>ChromeTbIconSeasonReport (zh 季报).</summary>
    public static string SeasonReport
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconSeasonReport",
                "季报");
        }
    }

    /// <summary>ChromeTbIconTimerBuy (zh 定投).</summary>
    public static string TimerBuy
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconTimerBuy",
                "定投");
        }
    }

    /// <summary>ChromeTbIconIndex (zh 指数).</summary>
    public static string Index
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconIndex",
                "指数");
        }
    }

    /// <summary>ChromeTbIconSmartPick (zh 智选).</summary>
    public static string SmartPick
    {
        get
        {
            // Both the accent lookup (green tile) and UsesSmartPickPath compare against this
            // value, so changing it affects colour and icon together.
            return UiMessages.Get(
                "ChromeTbIconSmartPick",
                "智选");
        }
    }

    /// <summary>ChromeTbIconCompare (zh 比较).</summary>
    public static string Compare
    {
        get
        {
            // UsesCompareBalancePath trims the incoming label and then compares ordinally, so
            // surrounding spaces are ignored but case and width differences are not.
            return UiMessages.Get(
                "ChromeTbIconCompare",
                "比较");
        }
    }

    /// <summary>ChromeTbIconEvaluation (zh 测评).</summary>
    public static string Evaluation
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconEvaluation",
                "测评");
        }
    }

    /// <summary>ChromeTbIconResearchReport (zh 研报).</summary>
    public static string ResearchReport
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconResearchReport",
                "研报");
        }
    }

    /// <summary>ChromeTbIconPortfolio (zh 组合).</summary>
    public static string Portfolio
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconPortfolio",
                "组合");
        }
    }

    /// <summary>ChromeTbIconManager (zh 经理).</summary>
    public static string Manager
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconManager",
                "经理");
        }
    }

    /// <summary>ChromeTbIconSettings (zh 设置).</summary>
    public static string Settings
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconSettings",
                "设置");
        }
    }

    /// <summary>ChromeTbIconRating (zh 评级).</summary>
    public static string Rating
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconRating",
                "评级");
        }
    }

    /// <summary>ChromeTbIconAccount (zh 账户).</summary>
    public static string Account
    {
        get
        {
            return UiMessages.Get(
                "ChromeTbIconAccount",
                "账户");
        }
    }

    /// <summary>ChromeTbIconHeavyHoldings (zh 重仓).</summary>
    public static string HeavyHoldings
    {
        get
        {
            // This is the last accent case in TryGetActionAccentArgb; a match there yields the
            // coral tile.
            return UiMessages.Get(
                "ChromeTbIconHeavyHoldings",
                "重仓");
        }
    }
}
