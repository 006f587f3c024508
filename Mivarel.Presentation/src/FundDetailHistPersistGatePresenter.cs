/*
 * Maps the chrome nav universe to history-shard persistence switches and folder names. Only
 * MarketPreferred may persist root shards, patch the public manifest or fill near-window holes
 * from it, while MarketPreferred, Collective and Private may all persist their own layered shards.
 */
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// 与历史分片落盘相关的开关与目录解析。
/// </summary>
public static class FundDetailHistPersistGatePresenter {
	/// <summary>公开根图层目录名。</summary>
	public const string PublicHistFolder = "hist";

	/// <summary>公开集体图层目录名。</summary>
	public const string CollectiveHistFolder = "hist_collective";

	/// <summary>私有图层目录名。</summary>
	public const string PrivateHistFolder = "hist_private";

	/// <summary>仅市场优先集合持久化根分片。</summary>
	public static bool AllowsPreferRootHistPersist(ChromeNavUniverse universe) => universe == ChromeNavUniverse.MarketPreferred;

	/// <summary>市场/集体/私有三个全局集合均按分层存储落盘。</summary>
	public static bool AllowsUniverseHistPersist(ChromeNavUniverse universe) => universe is
		ChromeNavUniverse.MarketPreferred or ChromeNavUniverse.Collective or ChromeNavUniverse.Private;

	/// <summary>
	/// 仅 <see cref="ChromeNavUniverse.MarketPreferred"/> 允许以公开清单补近端窗口缺口。
	/// </summary>
	public static bool AllowsNearWindowHoleFillFromPublicManifest(ChromeNavUniverse universe) =>
		universe == ChromeNavUniverse.MarketPreferred;

	/// <summary>
	/// Any universe other than Collective or Private, including MarketPreferred and universes not
	/// allowed to persist, resolves to the public "hist" folder.
	/// </summary>
	public static string ResolveHistFolderName(ChromeNavUniverse universe) => universe switch {
		ChromeNavUniverse.Collective => CollectiveHistFolder,
		ChromeNavUniverse.Private => PrivateHistFolder,
		_ => PublicHistFolder
	};

	/// <summary>仅市场优先集合修补公开历史清单。</summary>
	public static bool ShouldPatchPublicHistManifest(ChromeNavUniverse universe) =>
		universe == ChromeNavUniverse.MarketPreferred;

	/// <summary>
	/// Passes the universe straight to ChromeNavUniversePresenter.ResolveHistoryAsOfApiUniverse.
	/// </summary>
	public static string ResolveNavHistoryApiUniverse(ChromeNavUniverse universe) =>
		ChromeNavUniversePresenter.ResolveHistoryAsOfApiUniverse(universe);
}
