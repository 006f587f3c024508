namespace Mivarel.Presentation;

/// <summary>
/// 选基页四维筛选条件。
/// </summary>
public sealed record FundSmartPickFilter(
	IReadOnlyCollection<string> SelectedTagIds,
	int MinFundStar = 0,
	int MinCompanyStar = 0,
	int MinManagerStar = 0,
	string? Keyword = "",
	FundSmartPickSort Sort = FundSmartPickSort.StarDesc,
	bool IntervalEnabled = false,
	DateOnly? IntervalStart = null,
	DateOnly? IntervalEnd = null,
	string? IntervalQuickId = null,
	FundSmartPickReturnBucket ReturnBucket = FundSmartPickReturnBucket.All,
	double? ReturnMinPercent = null,
	double? ReturnMaxPercent = null,
	string? TrackedIndexId = null,
	string? SectorThemeId = null);
