using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>指数卡片关联基金计数文案（纯打包、无状态）。</summary>
public static class IndexMarketRelatedFundCountsCopyPresenter
{
    // 计数>0 但尚未收齐 FundsByCatalog 映射时，与「真未命中」区分开。
    public static string DetailPending
        => UiMessages.Get(
            "IndexMarketRelatedFundCountsDetailPending",
            "关联基金明细加载中或未下发");
}
