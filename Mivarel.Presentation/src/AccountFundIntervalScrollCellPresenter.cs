namespace Mivarel.Presentation;

/// <summary>
/// 区间列表横向滚动面板的单元格 Id ⇒ 显示文案纯路由（与表头 Id 一一对应），供 GUI 横向 DataGrid 列绑定与测试。
/// 表头中文是固定的，不在此处本地化（与详情条同套原则：语境型固定词不可本位替换）。
/// </summary>
public static class AccountFundIntervalScrollCellPresenter
{
    /// <param name="NavChangePctText"><c>nav_chg</c> 份净值变动量 含税(%)</param>
    /// <param name="PeriodProfitText"><c>period_pl</c> 期内收益</param>
    /// <param name="AssetReturnPctText"><c>period_yield</c> 本基收益率(%)</param>
    /// <param name="PeriodInvestText"><c>rel_invest</c> 期内投入</param>
    /// <param name="MarketReturnPctText"><c>rel_yield</c> 相关指数收益率(%)</param>
    /// <param name="BeginDateText"><c>begin_date</c> 期初日期</param>
    /// <param name="BeginNavText"><c>begin_nav</c> 期初基金份额净值</param>
    /// <param name="BeginShareText"><c>begin_qty</c> 期初基金份额</param>
    /// <param name="BeginProfitText"><c>begin_pl</c> 期初浮动盈亏</param>
    /// <param name="BeginYieldPctText"><c>begin_yield</c> 期初浮动盈亏率(%)</param>
    /// <param name="BeginCostText"><c>begin_cost</c> 期初投入资金</param>
    /// <param name="BeginAssetText"><c>begin_asset</c> 期初合计金额</param>
    /// <param name="BeginMarketValueText"><c>begin_mkt</c> 期初市值</param>
    /// <param name="EndDateText"><c>end_date</c> 期末日期</param>
    /// <param name="EndNavText"><c>end_nav</c> 期末基金份额净值</param>
    /// <param name="EndShareText"><c>end_qty</c> 期末基金份额</param>
    /// <param name="EndProfitText"><c>end_pl</c> 期末浮动盈亏</param>
    /// <param name="EndYieldPctText"><c>end_yield</c> 期末浮动盈亏率(%)</param>
    /// <param name="EndCostText"><c>end_cost</c> 期末投入资金</param>
    /// <param name="EndAssetText"><c>end_asset</c> 期末合计金额</param>
    /// <param name="EndMarketValueText"><c>end_mkt</c> 期末市值</param>
    public readonly record struct CellTexts(
        string NavChangePctText,
        string PeriodProfitText,
        string AssetReturnPctText,
        string PeriodInvestText,
        string MarketReturnPctText,
        string BeginDateText,
        string BeginNavText,
        string BeginShareText,
        string BeginProfitText,
        string BeginYieldPctText,
        string BeginCostText,
        string BeginAssetText,
        string BeginMarketValueText,
        string EndDateText,
        string EndNavText,
        string EndShareText,
        string EndProfitText,
        string EndYieldPctText,
        string EndCostText,
        string EndAssetText,
        string EndMarketValueText);

    /// <summary>
    /// Ids are matched exactly and case-sensitively against the table header ids. An unknown id
    /// yields "---", the same placeholder the market cards use for an empty state, so a misspelt
    /// column shows dashes instead of throwing. Adding a column needs a new CellTexts member and a
    /// matching arm here. The row is passed by readonly reference because the struct carries 21
    /// strings, which avoids copying it per cell. Nothing is localised or formatted here: each
    /// field is shown exactly as the caller prepared it.
    /// </summary>
    public static string Resolve(string id, in CellTexts row) =>
        id switch
        {
            "nav_chg" => row.NavChangePctText,
            "period_pl" => row.PeriodProfitText,
            "period_yield" => row.AssetReturnPctText,
            "rel_invest" => row.PeriodInvestText,
            "rel_yield" => row.MarketReturnPctText,
            "begin_date" => row.BeginDateText,
            "begin_nav" => row.BeginNavText,
            "begin_qty" => row.BeginShareText,
            "begin_pl" => row.BeginProfitText,
            "begin_yield" => row.BeginYieldPctText,
            "begin_cost" => row.BeginCostText,
            "begin_asset" => row.BeginAssetText,
            "begin_mkt" => row.BeginMarketValueText,
            "end_date" => row.EndDateText,
            "end_nav" => row.EndNavText,
            "end_qty" => row.EndShareText,
            "end_pl" => row.EndProfitText,
            "end_yield" => row.EndYieldPctText,
            "end_cost" => row.EndCostText,
            "end_asset" => row.EndAssetText,
            "end_mkt" => row.EndMarketValueText,
            _ => "---",
        };
}
