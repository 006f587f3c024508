namespace Mivarel.Presentation {
	/// <summary>估值图标签在主图中的相对位置。</summary>
	public sealed record GuZhiChartTagPlacement(double Left, double Top);
}
