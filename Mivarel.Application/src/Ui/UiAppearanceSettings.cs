/*
 * Holds appearance and window-layout preferences as an immutable object and repairs values read
 * from disk. Normalize is the one place that maps missing, undefined or out-of-range values back
 * to defaults and drops unusable window geometry and column-width entries.
 * WithAccountTableColumnWidths builds an updated copy and also sends it through Normalize. Both
 * methods copy each property by hand, so a new property must be added to both or it reverts to its
 * default.
 */
namespace Mivarel.Application.Ui;

/// <summary>
/// 界面外观与窗口布局偏好（本地 JSON，与账户无关）。
/// </summary>
public sealed class UiAppearanceSettings
{
    /// <summary>
    /// This shared instance has every property at its initializer value, and Normalize(null)
    /// returns this same object.
    /// </summary>
    public static UiAppearanceSettings Default { get; } = new();

    /// <summary>
    /// 界面字体缩放档位：110% / 130% / 150%。
    /// </summary>
    public UiFontScale FontScale { get; init; } = UiFontScale.Large;

    /// <summary>
    /// 全局非等宽 UI 字体。
    /// </summary>
    public string UiFontFamily { get; init; } = DefaultUiFontFamily;

    /// <summary>
    /// 数字等宽区域字体。
    /// </summary>
    public string MonoFontFamily { get; init; } = DefaultMonoFontFamily;

    /// <summary>
    /// 明暗主题：跟随系统 / 浅色 / 深色。
    /// </summary>
    public UiThemeMode Theme { get; init; } = UiThemeMode.Auto;

    /// <summary>
    /// 基金详情趋势左侧明细表：是否显示涨跌为百分比（与金额切换同一偏好键）。
    /// </summary>
    public bool FundDetailTrendPercentMode { get; init; }

    /// <summary>
    /// 基金详情估值区底部信息行（总额、手续费、日涨跌、备注）是否隐藏。
    /// </summary>
    public bool FundDetailTrendHideBottomInfo { get; init; }

    /// <summary>
    /// 基金详情趋势：是否隐藏右侧收益曲线窗格（左侧明细整行可见）。
    /// </summary>
    public bool FundDetailTrendHideRightPane { get; init; }

    /// <summary>
    /// 估值区底部信息行（总额、手续费、日涨跌、备注）展开时的行高（DIP），默认 162，有效范围 [120, 320]。
    /// </summary>
    public double FundDetailTrendBottomInfoHeight { get; init; } = 162;

    /// <summary>
    /// 右侧收益曲线窗格宽度 DIP，默认 356，有效范围 [220, 520]。
    /// </summary>
    public double FundDetailTrendRightPaneWidth { get; init; } = 356;

    /// <summary>在线状态心跳是否开启。</summary>
    public bool PresenceHeartbeatEnabled { get; init; } = true;

    /// <summary>主窗口左上角 X。</summary>
    public int WindowX { get; init; }

    /// <summary>主窗口左上角 Y。</summary>
    public int WindowY { get; init; }

    /// <summary>主窗口宽度；0 表示未记录。</summary>
    public int WindowWidth { get; init; }

    /// <summary>主窗口高度；0 表示未记录。</summary>
    public int WindowHeight { get; init; }

    /// <summary>主窗口是否最大化。</summary>
    public bool WindowMaximized { get; init; }

    /// <summary>窗口位置与尺寸是否以 DIP 记录。</summary>
    public bool WindowPlacementInDip { get; init; }

    /// <summary>
    /// 关闭主窗口时是否最小化到系统托盘；null 表示首次关闭时询问。
    /// </summary>
    public bool? CloseToTrayEnabled { get; init; }

    /// <summary>
    /// 账户持仓表列宽（列标识 → DIP 宽度，列标识带 "accounts:" / "grid:" 前缀避免权重表与样式表冲突）。
    /// </summary>
    public Dictionary<string, double>? AccountTableColumnWidths { get; init; }

    /// <summary>
    /// 按当前缩放档位返回 UiScaleSynchronizer.Multiplier 的安全值（用于主题运行时调用）。
    /// </summary>
    public double ResolveScaleFactor()
    {
        // Large and any undefined enum value give 1.3, matching the fallback that Normalize
        // applies.
        return FontScale switch
        {
            UiFontScale.Standard => 1.1,
            UiFontScale.ExtraLarge => 1.5,
            _ => 1.3
        };
    }

    public static UiAppearanceSettings WithAccountTableColumnWidths(
        UiAppearanceSettings current,
        Dictionary<string, double>? widths)
    {
        ArgumentNullException.ThrowIfNull(current);
        // Passing the result through Normalize filters and clamps the new widths and also resets
        // any other out-of-range value in current. A null or empty map clears all saved widths.
        return Normalize(new UiAppearanceSettings
        {
            FontScale = current.FontScale,
            UiFontFamily = current.UiFontFamily,
            MonoFontFamily = current.MonoFontFamily,
            Theme = current.Theme,
            FundDetailTrendPercentMode = current.FundDetailTrendPercentMode,
            FundDetailTrendHideRightPane = current.FundDetailTrendHideRightPane,
            FundDetailTrendHideBottomInfo = current.FundDetailTrendHideBottomInfo,
            FundDetailTrendBottomInfoHeight = current.FundDetailTrendBottomInfoHeight,
            FundDetailTrendRightPaneWidth = current.FundDetailTrendRightPaneWidth,
            PresenceHeartbeatEnabled = current.PresenceHeartbeatEnabled,
            WindowX = current.WindowX,
            WindowY = current.WindowY,
            WindowWidth = current.WindowWidth,
            WindowHeight = current.WindowHeight,
            WindowMaximized = current.WindowMaximized,
            WindowPlacementInDip = current.WindowPlacementInDip,
            CloseToTrayEnabled = current.CloseToTrayEnabled,
            AccountTableColumnWidths = widths
        });
    }

    public static UiAppearanceSettings Normalize(UiAppearanceSettings? settings)
    {
        if (settings is null)
        {
            return Default;
        }

        var uiFont = string.IsNullOrWhiteSpace(settings.UiFontFamily)
            ? DefaultUiFontFamily
            : settings.UiFontFamily.Trim();
        var monoFont = string.IsNullOrWhiteSpace(settings.MonoFontFamily)
            ? DefaultMonoFontFamily
            : settings.MonoFontFamily.Trim();
        // Values outside the enum, such as an arbitrary integer read from edited JSON, fall back
        // to Large and Auto.
        var scale = Enum.IsDefined(settings.FontScale)
            ? settings.FontScale
            : UiFontScale.Large;
        var theme = Enum.IsDefined(settings.Theme)
            ? settings.Theme
            : UiThemeMode.Auto;

        var trendBottomInfoH = settings.FundDetailTrendBottomInfoHeight;
        // Out-of-range values are reset to the default rather than clamped, so 100 becomes 162,
        // not 120.
        if (trendBottomInfoH is < 120 or > 320)
        {
            trendBottomInfoH = Default.FundDetailTrendBottomInfoHeight;
        }

        var trendRightW = settings.FundDetailTrendRightPaneWidth;
        // The same reset rule applies here: a width of 600 becomes 356.
        if (trendRightW is < 220 or > 520)
        {
            trendRightW = Default.FundDetailTrendRightPaneWidth;
        }

        var w = settings.WindowWidth;
        var h = settings.WindowHeight;
        // Width and height are cleared together when either is too small, so 1200 by 600 fails the
        // height test and both become 0. The initializer below keys position, maximized and the
        // DIP flag on w, so a cleared size also resets them to 0 and false.
        if (w < 960 || h < 640)
        {
            w = 0;
            h = 0;
        }

        // A new instance is built even when nothing needed repair. CloseToTrayEnabled comes out as
        // true whenever it was null, so the result never carries null for it.
        return new UiAppearanceSettings
        {
            FontScale = scale,
            UiFontFamily = uiFont,
            MonoFontFamily = monoFont,
            Theme = theme,
            FundDetailTrendPercentMode = settings.FundDetailTrendPercentMode,
            FundDetailTrendHideRightPane = settings.FundDetailTrendHideRightPane,
            FundDetailTrendHideBottomInfo = settings.FundDetailTrendHideBottomInfo,
            FundDetailTrendBottomInfoHeight = trendBottomInfoH,
            FundDetailTrendRightPaneWidth = trendRightW,
            PresenceHeartbeatEnabled = settings.PresenceHeartbeatEnabled,
            WindowX = w > 0 ? settings.WindowX : 0,
            WindowY = w > 0 ? settings.WindowY : 0,
            WindowWidth = w,
            WindowHeight = w > 0 ? h : 0,
            WindowMaximized = w > 0 && settings.WindowMaximized,
            WindowPlacementInDip = w > 0 && settings.WindowPlacementInDip,
            CloseToTrayEnabled = ResolveCloseToTrayEnabled(settings),
            AccountTableColumnWidths = NormalizeAccountTableColumnWidths(settings.AccountTableColumnWidths)
        };
    }

    /// <summary>
    /// A null settings object and a null flag both yield true; only an explicit false turns tray
    /// closing off.
    /// </summary>
    public static bool ResolveCloseToTrayEnabled(UiAppearanceSettings? settings)
        => settings?.CloseToTrayEnabled ?? true;

    public const string DefaultUiFontFamily = "Microsoft YaHei UI";
    public const string DefaultMonoFontFamily = "Consolas";

    /// <summary>
    /// 丢弃前缀不含 ':' 的旧 key（示范项 bare id）；有效键形如 "accounts:name"。值裁剪到 [48, 720] DIP。
    /// </summary>
    private static Dictionary<string, double>? NormalizeAccountTableColumnWidths(
        IReadOnlyDictionary<string, double>? raw)
    {
        // Null and empty maps both normalize to null, so an empty dictionary is never returned.
        if (raw is null || raw.Count == 0)
        {
            return null;
        }

        // The ordinal comparer makes keys case-sensitive, so "accounts:Name" and "accounts:name"
        // are kept as separate entries.
        var o = new Dictionary<string, double>(StringComparer.Ordinal);
        foreach (var (key, width) in raw)
        {
            // NaN and infinite widths are dropped instead of clamped.
            if (string.IsNullOrWhiteSpace(key) || !double.IsFinite(width))
            {
                continue;
            }

            var prefix = key.IndexOf(':');
            // The colon must have text on both sides. "accounts:name" passes with its colon at
            // index 8, while ":name", "accounts:" and a bare "name" are dropped.
            if (prefix <= 0 || prefix >= key.Length - 1)
            {
                continue;
            }

            // Widths are clamped, not dropped: 30 becomes 48 and 900 becomes 720.
            o[key] = Math.Clamp(width, 48.0, 720.0);
        }

        // If every entry was filtered out, null is returned rather than an empty map.
        return o.Count == 0 ? null : o;
    }
}
