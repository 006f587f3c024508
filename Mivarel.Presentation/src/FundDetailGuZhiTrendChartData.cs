namespace Mivarel.Presentation {
	/// <summary>
	/// 估值走势图数据：估算净值序列、对应时间点、涨跌幅，以及可选的主题、估值时间轴与横轴比例。
	/// </summary>
	public sealed record FundDetailGuZhiTrendChartData(
		IReadOnlyList<double> EstimatedNavValues,
		IReadOnlyList<DateTime> Times,
		IReadOnlyList<double?> ChangePctValues,
		string Theme = "",
		string GzTimeline = "",
		IReadOnlyList<double>? XRatios = null);
}
