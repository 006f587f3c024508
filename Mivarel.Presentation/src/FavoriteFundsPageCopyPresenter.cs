/*
 * Exposes the favorite-page texts as properties that call UiMessages.Get with a fixed key and a
 * Chinese fallback on every read, so nothing is cached here. FavoriteFundsPagePresenter picks
 * among them by phase and by whether the list is empty. RetryAction reuses the account status
 * copy.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 声明稳定 key、文案与展示意图；<see cref="FavoriteFundsPagePresenter"/> 组装计数与 <see cref="FavoriteFundsPageState"/>。
/// </summary>
public static class FavoriteFundsPageCopyPresenter
{
    public static string EmptyShort => UiMessages.Get("FavoriteFundsPageEmptyShort", "暂无自选基金");

    public static string EmptyDefault => UiMessages.Get(
        "FavoriteFundsPageEmptyDefault",
        "当前还没有默认自选基金，可先从基金详情页加入默认自选。");

    public static string HintDefault => UiMessages.Get(
        "FavoriteFundsPageHintDefault",
        "点击列表项可打开基金详情，也可以直接移除选中项或清空自选。");

    public static string LoadingShort => UiMessages.Get(
        "FavoriteFundsPageLoadingShort",
        "正在同步自选…");

    public static string LoadFailedShort => UiMessages.Get(
        "FavoriteFundsPageLoadFailedShort",
        "自选加载失败");

    public static string RetryAction => AccountStatusCopyPresenter.RetryAction;

    public static string EmptyMoneyLong => UiMessages.Get(
        "FavoriteFundsPageEmptyMoneyLong",
        "当前还没有命中“货币基金”条件的默认自选记录。后续可在识别到货币型基金时继续积累。");

    public static string HintMoneyPage => UiMessages.Get(
        "FavoriteFundsPageHintMoneyPage",
        "当前货币基金页来自本地默认自选的分类筛选，点击列表项可打开基金详情。");

    public static string HintBoardMoney => UiMessages.Get(
        "FavoriteFundsPageHintBoardMoney",
        "当前为货币自选，点击列表项可打开基金详情。");

    public static string HintBoardNonMoney => UiMessages.Get(
        "FavoriteFundsPageHintBoardNonMoney",
        "当前为非货币自选，点击列表项可打开基金详情。");

    /// <summary>
    /// MoneyTypeExact and MoneyNeedle are matching terms, not display text. IsMoneyFund tests
    /// InvestType, InvestStyle and FundName against them, so changing these messages changes which
    /// funds count as money funds.
    /// </summary>
    public static string MoneyTypeExact => UiMessages.Get(
        "FavoriteFundsPageMoneyTypeExact",
        "货币型");

    public static string MoneyNeedle => UiMessages.Get(
        "FavoriteFundsPageMoneyNeedle",
        "货币");

    /// <summary>
    /// The universe label fills {0} of the looked-up template. A template that refers to {1} or has
    /// unbalanced braces makes string.Format throw FormatException.
    /// </summary>
    public static string FormatBoardEmptyMoney(string universeLabel)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteFundsPageFormatBoardEmptyMoney", "当前主壳（{0}）暂无货币自选。"),
            universeLabel);

    public static string FormatBoardEmptyNonMoney(string universeLabel)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("FavoriteFundsPageFormatBoardEmptyNonMoney", "当前主壳（{0}）暂无非货币自选。"),
            universeLabel);
}
