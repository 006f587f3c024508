using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 旗下基金解析后用于界面列表的可视化结果（代码、名称、类型、星级）。
/// </summary>
public sealed record FundDetailCompanyRelatedFundVisual(
string FundCode,
string FundName,
string FundType,
string StarText,
IReadOnlyList<string> FundTypeTags,
bool IsCurrent = false,
string PrimaryFundCode = "")
{
    /// <summary>
    /// 当前基金优先显示“代码 （当前基金）”这类文案；其他项直接展示原始代码。
    /// </summary>
    public string FundCodeDisplayText => IsCurrent
        ? FundDetailCompanyAnalysisCopyPresenter.FormatCurrentFund(FundCode)
        : FundCode;

    /// <summary>
    /// A/C 类份额合并展示时优先复用主份额代码跳转详情。
    /// </summary>
    public string OpenFundCode => string.IsNullOrWhiteSpace(PrimaryFundCode)
        ? FundCode.Split('/', StringSplitOptions.None)[0].Trim()
        : PrimaryFundCode.Trim();

    /// <summary>
    /// 优先消费已经算好的类型标签，并在缺少正式标签时退回简单空白拆分。
    /// </summary>
    public IReadOnlyList<string> ResolvedFundTypeTags =>
        FundTypeTags is { Count: > 0 }
            ? FundTypeTags
            : string.IsNullOrWhiteSpace(FundType) || FundType == FundDetailCompanyAnalysisCopyPresenter.EmptyText
                ? Array.Empty<string>()
                : FundType.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
}

/// <summary>
/// 代表旗下重点经理及其星级与在管基金数量。
/// </summary>
public sealed record FundDetailCompanyRelatedManagerVisual(
string Name,
string StarText,
string ActiveFundCountText,
string MgrUidText,
int? MgrUid = null);

/// <summary>
/// 编年大事线上渲染的可视化单元（日期、类型、标题、倾向与链接）。
/// </summary>
public sealed record FundDetailCompanyMajorEventVisual(
string EventDateText,
string TypeLabel,
string Title,
string PolarityLabel,
string PolarityBrushHex,
string Url);

/// <summary>
/// 公司能力维度的可视化单元，含标签、图标、得分与强弱标记。
/// </summary>
public sealed record FundDetailCompanyDimensionVisual(
string Label,
string ShortLabel,
string Hint,
string IconGlyph,
double Percent,
string ScoreText,
string TierText,
bool IsStrongest,
bool IsWeakest);
