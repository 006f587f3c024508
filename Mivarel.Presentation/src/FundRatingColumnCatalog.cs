/*
 * Defines the fund rating table's default columns and the helpers that turn raw rating values into
 * display text. Each column's kind maps through ResolveBindingPath to a property of
 * FundRatingListRowView, so the grid binds cells by property name. The formatters keep no state
 * and share one rule: null, blank, NaN, infinite or out-of-range input becomes the dash
 * placeholder "—". Numbers use the invariant culture, and passive funds get a tracking-grade label
 * in place of stars.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Mivarel.Presentation;

public static class FundRatingColumnCatalog
{
    /// <summary>
    /// List order is display order; alignment follows the content, with numeric columns
    /// right-aligned and the star column centered.
    /// </summary>
    public static readonly IReadOnlyList<FundRatingColumnDefinition> DefaultColumns =
    [
        new("代码", FundRatingColumnKind.Code, 88, FundRatingTextAlignment.Left),
        new("名称", FundRatingColumnKind.Name, 160, FundRatingTextAlignment.Left),
        new("星级", FundRatingColumnKind.Star, 96, FundRatingTextAlignment.Center),
        new("同类排名", FundRatingColumnKind.PeerRank, 132, FundRatingTextAlignment.Left),
        new("年化", FundRatingColumnKind.Cagr, 72, FundRatingTextAlignment.Right),
        new("最大回撤", FundRatingColumnKind.MaxDrawdown, 88, FundRatingTextAlignment.Right),
        new("Sharpe", FundRatingColumnKind.Sharpe, 72, FundRatingTextAlignment.Right),
        new("基金公司", FundRatingColumnKind.Company, 120, FundRatingTextAlignment.Left),
        new("策略类型", FundRatingColumnKind.StrategyType, 108, FundRatingTextAlignment.Left)
    ];

    /// <summary>
    /// Blank or null falls back to "F"; otherwise " f " becomes "F".
    /// </summary>
    public static string NormalizeUniverse(string universe)
    {
        if (string.IsNullOrWhiteSpace(universe))
            return "F";

        return universe.Trim().ToUpperInvariant();
    }

    /// <summary>
    /// nameof ties each path to the actual row property, so renaming a property keeps bindings in
    /// step; an unmapped kind yields an empty path.
    /// </summary>
    public static string ResolveBindingPath(FundRatingColumnKind kind)
        => kind switch
        {
            FundRatingColumnKind.Code => nameof(FundRatingListRowView.FundCode),
            FundRatingColumnKind.Name => nameof(FundRatingListRowView.FundName),
            FundRatingColumnKind.Star => nameof(FundRatingListRowView.StarText),
            FundRatingColumnKind.PeerRank => nameof(FundRatingListRowView.PeerRankText),
            FundRatingColumnKind.Cagr => nameof(FundRatingListRowView.CagrText),
            FundRatingColumnKind.MaxDrawdown => nameof(FundRatingListRowView.MaxDrawdownText),
            FundRatingColumnKind.Sharpe => nameof(FundRatingListRowView.SharpeText),
            FundRatingColumnKind.Company => nameof(FundRatingListRowView.CompanyName),
            FundRatingColumnKind.StrategyType => nameof(FundRatingListRowView.StrategyTypeName),
            _ => string.Empty
        };

    /// <summary>被动跟踪：用跟踪品级标识替代 ★。</summary>
    public static string FormatPassiveTrackingLabel(string? trackingGrade)
    {
        if (string.IsNullOrWhiteSpace(trackingGrade))
            return "—";

        var grade = trackingGrade.Trim();
        // Any other grade gets the prefix unless it already starts with it (ordinal match), so "A"
        // becomes "跟踪A" and nothing is double-prefixed.
        return grade switch
        {
            "优" => "跟踪优",
            "良" => "跟踪良",
            "中" => "跟踪中",
            "待观察" => "跟踪待观察",
            _ => grade.StartsWith("跟踪", StringComparison.Ordinal) ? grade : $"跟踪{grade}"
        };
    }

    public static string FormatStarGlyphs(int? star, bool isPassive = false, string? trackingGrade = null)
    {
        // The passive check comes first, so a passive fund ignores star entirely.
        if (isPassive)
            return FormatPassiveTrackingLabel(trackingGrade);

        if (star is null or < 1 or > 5)
            return "—";

        var filled = star.Value;
        // Example: 3 gives "★★★☆☆"; the 1–5 check above keeps both counts non-negative.
        return new string('★', filled) + new string('☆', 5 - filled);
    }

    public static string FormatStarCell(int? star, bool isPassive, string? trackingGrade)
    {
        if (isPassive)
            return FormatPassiveTrackingLabel(trackingGrade);

        if (star is null or < 1 or > 5)
            return "—";

        // The range check is repeated here because star.Value is read; 4 gives "★★★★☆ 4星".
        return $"{FormatStarGlyphs(star, false)} {star.Value}星";
    }

    /// <summary>筛选结果列表 Chip 用：紧凑 N★。</summary>
    public static string FormatStarCellCompact(int? star, bool isPassive, string? trackingGrade)
    {
        if (isPassive)
            return FormatPassiveTrackingLabel(trackingGrade);

        if (star is null or < 1 or > 5)
            return "—";

        return $"{star.Value}★";
    }

    public static string FormatPercent(double? value, bool multiplyBy100 = true, bool includePlusSign = false)
    {
        if (value is null || double.IsNaN(value.Value) || double.IsInfinity(value.Value))
            return "—";

        // Example: 0.1234 gives "12.34%", or "+12.34%" with the sign flag; zero and negatives get
        // no plus, so -0.05 gives "-5%".
        var scaled = multiplyBy100 ? value.Value * 100d : value.Value;
        return (includePlusSign && scaled > 0 ? "+" : string.Empty)
            + scaled.ToString("0.##", CultureInfo.InvariantCulture) + "%";
    }

    public static string FormatDecimal(double? value, string format = "0.##")
    {
        if (value is null || double.IsNaN(value.Value) || double.IsInfinity(value.Value))
            return "—";

        // Invariant culture keeps "." as the decimal point; 1.456 with the default format gives
        // "1.46".
        return value.Value.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Blank text shows the dash; other text is trimmed.
    /// </summary>
    public static string FormatText(string? text)
        => string.IsNullOrWhiteSpace(text) ? "—" : text.Trim();
}
