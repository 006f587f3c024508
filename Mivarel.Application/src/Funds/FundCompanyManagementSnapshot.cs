using System;
using System.Collections.Generic;

// 主动式基金-基金公司页「人才与产品」数据面。
namespace Mivarel.Application.Funds;

// --  昔日同类项目经验 + 得意门生 共用的「公司管理池基金」行：基础信息 + 指数派生。
/// <summary>FundCompanyRelatedFundRow 表示 Mivarel.Application 相关类型.</summary>
public sealed record FundCompanyRelatedFundRow(
    string FundCode,                 // sk_management.fund_code
 string FundName,                 // sk_management.fund_name
    string FundType,                 // sk_management.fund_type（展示缩写；单值）
    int? Star = null,                // sk_management.star
    bool IsPassive = false,          // 是否被动型指数基金
                                     // 以下来自 index_fund_info，被命中才有
    string TrackingGrade = null,     // --  兼容性：index_tag（被动型/增强被动型/指数优选）
    string PrimaryFundCode = null,   // --  图表数据锚点
    // --  富标签分型：多值；空则 ResolvedFundTypeTags 回退 FundType 单值拆分
    IReadOnlyList<string> FundTypeTags = null
)
{
    /// <summary>
    /// Returns FundTypeTags whenever it holds at least one entry. Otherwise it falls back to
    /// FundType, where null, blank and "---" all give an empty list. Any other value is split on
    /// spaces, with entries trimmed and empty pieces dropped. For example, "股票 指数" gives two tags
    /// and "  股票  " gives one. A non-empty FundTypeTags always wins, so FundType is then ignored
    /// even when the two disagree. Callers never receive null.
    /// </summary>
    public IReadOnlyList<string> ResolvedFundTypeTags =>
        FundTypeTags is { Count: > 0 }
            ? FundTypeTags
            : string.IsNullOrWhiteSpace(FundType) || FundType == "---"
                ? Array.Empty<string>()
                : FundType.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
}

// --  得意门生是谁的兵：挂在基金公司名下 + 带自身 mgr_uid 的在管基金经理。
/// <summary>FundCompanyRelatedManagerRow 表示 Mivarel.Application 相关类型.</summary>
public sealed record FundCompanyRelatedManagerRow(
    string Name,                     // fund_manager.name
    int? MgrUid,                     // fund_manager.mgr_uid
    int? Star,                       // fund_manager.star
    int? ActiveFundCount             // 在管条数
);

// --  是否撤离赛道：一条事件，按事件日倒序。
/// <summary>FundCompanyMajorEventRow 表示 Mivarel.Application 相关类型.</summary>
public sealed record FundCompanyMajorEventRow(
    string EventDate,                // 事件日期（yyyymmdd 或 yyyy-MM-dd，渲染层统一转年月日）
    string EventType,                // 事件类型（中文，如「基金合同生效」「基金清盘」）
    string TypeLabel,                // 问题标签（撤离 / 产品优化 / 经营 / 中性）
    int Polarity,                    // 极性：-1 负向 / 0 中性 / +1 正向
    string PolarityLabel,            // 极性标签（负向 / 正向 / 中性）
    string Title,                    // 事件标题
    string Url                       // 查证链接
);
