using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 账户详情表格的列头与分组标题文案，经 <c>UiMessages</c> 按键取值，取不到时使用中文默认值。
/// </summary>
public static class AccountGridColumnCopyPresenter
{
    /// <summary>日比较</summary>
    public static string GroupDay { get { return UiMessages.Get("AccountGridGroupDay", "日比较"); } }
    /// <summary>周比较</summary>
    public static string GroupWeek { get { return UiMessages.Get("AccountGridGroupWeek", "周比较"); } }
    /// <summary>月比较</summary>
    public static string GroupMonth { get { return UiMessages.Get("AccountGridGroupMonth", "月比较"); } }
    /// <summary>季度比较</summary>
    public static string GroupQuarter { get { return UiMessages.Get("AccountGridGroupQuarter", "季度比较"); } }
    /// <summary>半年比较</summary>
    public static string GroupHalfYear { get { return UiMessages.Get("AccountGridGroupHalfYear", "半年比较"); } }
    /// <summary>年比较</summary>
    public static string GroupYear { get { return UiMessages.Get("AccountGridGroupYear", "年比较"); } }
    /// <summary>今年比较</summary>
    public static string GroupThisYear { get { return UiMessages.Get("AccountGridGroupThisYear", "今年比较"); } }
    /// <summary>两年比较</summary>
    public static string GroupTwoYear { get { return UiMessages.Get("AccountGridGroupTwoYear", "两年比较"); } }
    /// <summary>三年比较</summary>
    public static string GroupThreeYear { get { return UiMessages.Get("AccountGridGroupThreeYear", "三年比较"); } }
    /// <summary>五年比较</summary>
    public static string GroupFiveYear { get { return UiMessages.Get("AccountGridGroupFiveYear", "五年比较"); } }
    /// <summary>本轮持仓</summary>
    public static string GroupPeriodHoldings { get { return UiMessages.Get("AccountGridGroupPeriodHoldings", "本轮持仓"); } }
    /// <summary>累计统计</summary>
    public static string GroupCumulative { get { return UiMessages.Get("AccountGridGroupCumulative", "累计统计"); } }
    /// <summary>代码</summary>
    public static string ColCode { get { return UiMessages.Get("AccountGridColCode", "代码"); } }
    /// <summary>名称</summary>
    public static string ColName { get { return UiMessages.Get("AccountGridColName", "名称"); } }
    /// <summary>最新日期</summary>
    public static string ColLatestDate { get { return UiMessages.Get("AccountGridColLatestDate", "最新日期"); } }
    /// <summary>净值</summary>
    public static string ColNav { get { return UiMessages.Get("AccountGridColNav", "净值"); } }
    /// <summary>净值涨幅</summary>
    public static string ColNavChg { get { return UiMessages.Get("AccountGridColNavChg", "净值涨幅"); } }
    /// <summary>持有份额</summary>
    public static string ColHoldQty { get { return UiMessages.Get("AccountGridColHoldQty", "持有份额"); } }
    /// <summary>持有市值</summary>
    public static string ColHoldMkt { get { return UiMessages.Get("AccountGridColHoldMkt", "持有市值"); } }
    /// <summary>收益</summary>
    public static string ColProfit { get { return UiMessages.Get("AccountGridColProfit", "收益"); } }
    /// <summary>收益率</summary>
    public static string ColYield { get { return UiMessages.Get("AccountGridColYield", "收益率"); } }
    /// <summary>相对收益率</summary>
    public static string ColRelYield { get { return UiMessages.Get("AccountGridColRelYield", "相对收益率"); } }
    /// <summary>成本净值</summary>
    public static string ColCostNav { get { return UiMessages.Get("AccountGridColCostNav", "成本净值"); } }
    /// <summary>成本（金额列，区分于成本净值）</summary>
    public static string ColCost { get { return UiMessages.Get("AccountGridColCost", "成本"); } }
    /// <summary>累计投入</summary>
    public static string ColTotalInvest { get { return UiMessages.Get("AccountGridColTotalInvest", "累计投入"); } }
    /// <summary>赎回金额</summary>
    public static string ColRedeemAmt { get { return UiMessages.Get("AccountGridColRedeemAmt", "赎回金额"); } }
    /// <summary>转出金额</summary>
    public static string ColOutAmt { get { return UiMessages.Get("AccountGridColOutAmt", "转出金额"); } }
    /// <summary>转入金额</summary>
    public static string ColInAmt { get { return UiMessages.Get("AccountGridColInAmt", "转入金额"); } }
    /// <summary>投资类型</summary>
    public static string ColInvestType { get { return UiMessages.Get("AccountGridColInvestType", "投资类型"); } }
    /// <summary>今日盈亏</summary>
    public static string WinUiTodayPl { get { return UiMessages.Get("AccountGridWinUiTodayPl", "今日盈亏"); } }
    /// <summary>今日涨幅</summary>
    public static string WinUiTodayChg { get { return UiMessages.Get("AccountGridWinUiTodayChg", "今日涨幅"); } }
    /// <summary>日期</summary>
    public static string ColDate { get { return UiMessages.Get("AccountGridColDate", "日期"); } }
    /// <summary>交易类型</summary>
    public static string ColDealType { get { return UiMessages.Get("AccountGridColDealType", "交易类型"); } }
    /// <summary>金额</summary>
    public static string ColAmount { get { return UiMessages.Get("AccountGridColAmount", "金额"); } }
    /// <summary>份额</summary>
    public static string ColQty { get { return UiMessages.Get("AccountGridColQty", "份额"); } }
    /// <summary>总份额</summary>
    public static string ColTotalQty { get { return UiMessages.Get("AccountGridColTotalQty", "总份额"); } }
    /// <summary>费用</summary>
    public static string ColFee { get { return UiMessages.Get("AccountGridColFee", "费用"); } }
    /// <summary>来源</summary>
    public static string ColSource { get { return UiMessages.Get("AccountGridColSource", "来源"); } }
    /// <summary>备注</summary>
    public static string ColRemark { get { return UiMessages.Get("AccountGridColRemark", "备注"); } }
    /// <summary>资金余额</summary>
    public static string ColCashBalance { get { return UiMessages.Get("AccountGridColCashBalance", "资金余额"); } }
    /// <summary>昨日复权净值</summary>
    public static string ColYestAdjNav { get { return UiMessages.Get("AccountGridColYestAdjNav", "昨日复权净值"); } }
    /// <summary>估算（两级列头第一层）</summary>
    public static string GroupEstimate { get { return UiMessages.Get("AccountGridGroupEstimate", "估算"); } }
    /// <summary>估算日期</summary>
    public static string ColEstDate { get { return UiMessages.Get("AccountGridColEstDate", "估算日期"); } }
    /// <summary>估算时间</summary>
    public static string ColEstTime { get { return UiMessages.Get("AccountGridColEstTime", "估算时间"); } }
    /// <summary>估算复权净值</summary>
    public static string ColEstAdjNav { get { return UiMessages.Get("AccountGridColEstAdjNav", "估算复权净值"); } }
    /// <summary>估算涨幅</summary>
    public static string ColEstChg { get { return UiMessages.Get("AccountGridColEstChg", "估算涨幅"); } }
    /// <summary>估算盈亏</summary>
    public static string ColEstPl { get { return UiMessages.Get("AccountGridColEstPl", "估算盈亏"); } }
    /// <summary>实际复权净值（「实际」组下的单列；组名单独 <see cref="AccountGridColumnCopyPresenter.GroupActual"/>）</summary>
    public static string ColActAdjNav { get { return UiMessages.Get("AccountGridColActAdjNav", "实际复权净值"); } }
    /// <summary>实际</summary>
    public static string GroupActual { get { return UiMessages.Get("AccountGridGroupActual", "实际"); } }
    /// <summary>实际涨幅</summary>
    public static string ColActChg { get { return UiMessages.Get("AccountGridColActChg", "实际涨幅"); } }
    /// <summary>实际盈亏</summary>
    public static string ColActPl { get { return UiMessages.Get("AccountGridColActPl", "实际盈亏"); } }
    /// <summary>偏差</summary>
    public static string ColDeviation { get { return UiMessages.Get("AccountGridColDeviation", "偏差"); } }
    /// <summary>期间收益</summary>
    public static string ColPeriodPl { get { return UiMessages.Get("AccountGridColPeriodPl", "期间收益"); } }
    /// <summary>期间收益率</summary>
    public static string ColPeriodYield { get { return UiMessages.Get("AccountGridColPeriodYield", "期间收益率"); } }
    /// <summary>相对投资</summary>
    public static string ColRelInvest { get { return UiMessages.Get("AccountGridColRelInvest", "相对投资"); } }
    /// <summary>期初日期</summary>
    public static string ColBeginDate { get { return UiMessages.Get("AccountGridColBeginDate", "期初日期"); } }
    /// <summary>期初净值</summary>
    public static string ColBeginNav { get { return UiMessages.Get("AccountGridColBeginNav", "期初净值"); } }
    /// <summary>期初份额</summary>
    public static string ColBeginQty { get { return UiMessages.Get("AccountGridColBeginQty", "期初份额"); } }
    /// <summary>期初收益</summary>
    public static string ColBeginPl { get { return UiMessages.Get("AccountGridColBeginPl", "期初收益"); } }
    /// <summary>期初收益率</summary>
    public static string ColBeginYield { get { return UiMessages.Get("AccountGridColBeginYield", "期初收益率"); } }
    /// <summary>期初成本</summary>
    public static string ColBeginCost { get { return UiMessages.Get("AccountGridColBeginCost", "期初成本"); } }
    /// <summary>期初资产</summary>
    public static string ColBeginAsset { get { return UiMessages.Get("AccountGridColBeginAsset", "期初资产"); } }
    /// <summary>期初市值</summary>
    public static string ColBeginMkt { get { return UiMessages.Get("AccountGridColBeginMkt", "期初市值"); } }
    /// <summary>期末日期</summary>
    public static string ColEndDate { get { return UiMessages.Get("AccountGridColEndDate", "期末日期"); } }
    /// <summary>期末净值</summary>
    public static string ColEndNav { get { return UiMessages.Get("AccountGridColEndNav", "期末净值"); } }
    /// <summary>期末份额</summary>
    public static string ColEndQty { get { return UiMessages.Get("AccountGridColEndQty", "期末份额"); } }
    /// <summary>期末收益</summary>
    public static string ColEndPl { get { return UiMessages.Get("AccountGridColEndPl", "期末收益"); } }
    /// <summary>期末收益率</summary>
    public static string ColEndYield { get { return UiMessages.Get("AccountGridColEndYield", "期末收益率"); } }
    /// <summary>期末成本</summary>
    public static string ColEndCost { get { return UiMessages.Get("AccountGridColEndCost", "期末成本"); } }
    /// <summary>期末资产</summary>
    public static string ColEndAsset { get { return UiMessages.Get("AccountGridColEndAsset", "期末资产"); } }
    /// <summary>期末市值</summary>
    public static string ColEndMkt { get { return UiMessages.Get("AccountGridColEndMkt", "期末市值"); } }
    /// <summary>阶段</summary>
    public static string ColStage { get { return UiMessages.Get("AccountGridColStage", "阶段"); } }
    /// <summary>起点日期</summary>
    public static string ColStartDate { get { return UiMessages.Get("AccountGridColStartDate", "起点日期"); } }
    /// <summary>终点日期</summary>
    public static string ColFinishDate { get { return UiMessages.Get("AccountGridColFinishDate", "终点日期"); } }
    /// <summary>盈亏</summary>
    public static string ColPl { get { return UiMessages.Get("AccountGridColPl", "盈亏"); } }
    /// <summary>资产收益%</summary>
    public static string ColAssetReturnPct { get { return UiMessages.Get("AccountGridColAssetReturnPct", "资产收益%"); } }
    /// <summary>盈亏/资产%</summary>
    public static string ColPlAssetPct { get { return UiMessages.Get("AccountGridColPlAssetPct", "盈亏/资产%"); } }
    /// <summary>盈亏/市值%</summary>
    public static string ColPlMktPct { get { return UiMessages.Get("AccountGridColPlMktPct", "盈亏/市值%"); } }

    /// <summary>基金交易</summary>
    public static string TableDeal { get { return UiMessages.Get("AccountGridTableDeal", "基金交易"); } }
    /// <summary>资金交易</summary>
    public static string TableMoney { get { return UiMessages.Get("AccountGridTableMoney", "资金交易"); } }
    /// <summary>基金估值</summary>
    public static string TableValuation { get { return UiMessages.Get("AccountGridTableValuation", "基金估值"); } }
}
