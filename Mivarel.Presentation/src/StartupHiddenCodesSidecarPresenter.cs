using System;
using System.Collections.Generic;
using System.IO;

namespace Mivarel.Presentation;

/// <summary>기동 숨김 코드 store(latest+money)·레거시 사이드카 경로·로드.</summary>
public static class StartupHiddenCodesSidecarPresenter
{
    /// <summary>루트 아래 기동 숨김 store 폴더 이름.</summary>
    public const string StoreDirectoryName = "startup-hidden";

    /// <summary>
    /// Older single file. When found, it is loaded into both the latest and money sets.
    /// </summary>
    public const string LegacyFileName = "startup-hidden-codes.txt";

    public const string LatestFileName = "startup-hidden-latest.txt";

    public const string MoneyFileName = "startup-hidden-money.txt";

    /// <summary>루트 <paramref name="dataRoot"/> 아래 기동 숨김 store 폴더.</summary>
    public static string ResolveStoreDirectory(string dataRoot)
    {
        // Null, empty or whitespace roots throw. Surrounding whitespace is trimmed before
        // combining.
        ArgumentException.ThrowIfNullOrWhiteSpace(dataRoot);
        return Path.Combine(dataRoot.Trim(), StoreDirectoryName);
    }

    /// <summary>루트 기준 Latest·Money·Legacy(Latest/Money 미스 시 버전 폴더 폴백은 로드 경로에서).</summary>
    public static (string Latest, string Money, string Legacy) ResolveStorePaths(string dataRoot)
    {
        var dir = ResolveStoreDirectory(dataRoot);
        return (
            Path.Combine(dir, LatestFileName),
            Path.Combine(dir, MoneyFileName),
            Path.Combine(dir, LegacyFileName));
    }

    /// <summary>
    /// 1) 루트 store: Latest·Money 중 하나라도 있으면 그대로 / 둘 다 없으면 Legacy 를 양쪽에
    /// 2) 미스 시 <paramref name="versionRoot"/> 폴더에서 같은 순서로 폴백. 모두 miss ⇒ (null,null).
    /// </summary>
    public static (HashSet<string>? Latest, HashSet<string>? Money, bool ViaVersionFallback) TryLoad(
        string? dataRoot,
        string? versionRoot,
        Func<string, HashSet<string>?> readFile)
    {
        ArgumentNullException.ThrowIfNull(readFile);
        // A null dataRoot throws here through ResolveStoreDirectory, even though the parameter is
        // nullable.
        var (latest, money, legacy) = ResolveStorePaths(dataRoot!);
        var inStoreLatest = readFile(latest);
        var inStoreMoney = readFile(money);
        // If either split file exists, the store is used as is. The missing side stays null, and
        // legacy is not consulted.
        if (inStoreLatest is not null || inStoreMoney is not null)
            return (inStoreLatest, inStoreMoney, ViaVersionFallback: false);

        var inStoreLegacy = readFile(legacy);
        if (inStoreLegacy is not null)
            return (inStoreLegacy, inStoreLegacy, ViaVersionFallback: false);

        // Without a version root there is no fallback, so the result is (null, null, false).
        if (string.IsNullOrWhiteSpace(versionRoot))
            return (null, null, ViaVersionFallback: false);

        // The version folder holds the files directly, with no startup-hidden subfolder, in the
        // same latest/money then legacy order.
        var verLatest = readFile(Path.Combine(versionRoot, LatestFileName));
        var verMoney = readFile(Path.Combine(versionRoot, MoneyFileName));
        if (verLatest is not null || verMoney is not null)
            return (verLatest, verMoney, ViaVersionFallback: true);

        var verLegacy = readFile(Path.Combine(versionRoot, LegacyFileName));
        if (verLegacy is not null)
            return (verLegacy, verLegacy, ViaVersionFallback: true);

        // ViaVersionFallback is true only when data came from the version folder.
        return (null, null, ViaVersionFallback: false);
    }
}
