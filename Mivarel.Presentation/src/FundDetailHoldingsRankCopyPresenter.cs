/*
 * Keywords for the name, weight and change header columns: four for name, two for weight, one for
 * change.
 */
namespace Mivarel.Presentation;

/// <summary>持仓排行表头的名称、权重与涨跌列匹配关键字。</summary>
public static class FundDetailHoldingsRankCopyPresenter {
	public static readonly string[] NameHeaderNeedles = ["股票", "证券", "名称", "简称"];
	public static readonly string[] WeightHeaderNeedles = ["权重", "占比"];
	public static readonly string[] ChangeHeaderNeedles = ["涨跌"];
}
