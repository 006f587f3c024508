/*
 * Immutable snapshot of sector-theme and tracked-index lists keyed by string, with version,
 * generation text and load time.
 */
namespace Mivarel.Application.Funds;

public sealed record FundSmartPickTdxThemeSnapshot(
	string Version,
	string GeneratedAt,
	IReadOnlyDictionary<string, IReadOnlyList<string>> SectorThemes,
	IReadOnlyDictionary<string, IReadOnlyList<string>> TrackedIndices,
	DateTimeOffset LoadedAt);
