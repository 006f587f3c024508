/*
 * Provides ARGB tuples for the up, down and gold accents of the holding insight, with a separate
 * set for the light theme. The Resolve methods read the current typography theme on every call and
 * return the light set only when it is Light.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>暗/亮色盘下持仓透视的涨、跌与金色调色板常量。</summary>
public static class FundDetailHoldingsInsightArgbPresenter {
	/// <summary>
	/// Each property builds a new tuple on every read, and alpha is 255 in all six of them.
	/// </summary>
	public static (byte A, byte R, byte G, byte B) Up => (255, 255, 80, 80);
	public static (byte A, byte R, byte G, byte B) Down => (255, 80, 255, 80);
	public static (byte A, byte R, byte G, byte B) Gold => (255, 212, 175, 55);

	public static (byte A, byte R, byte G, byte B) LightUp => (255, 198, 40, 40);
	public static (byte A, byte R, byte G, byte B) LightDown => (255, 7, 117, 64);
	public static (byte A, byte R, byte G, byte B) LightGold => (255, 184, 134, 11);

	public static bool IsLight => UiTypography.Current.Theme is UiThemeMode.Light;

	public static (byte A, byte R, byte G, byte B) ResolveUp() => IsLight ? LightUp : Up;

	public static (byte A, byte R, byte G, byte B) ResolveDown() => IsLight ? LightDown : Down;

	public static (byte A, byte R, byte G, byte B) ResolveGold() => IsLight ? LightGold : Gold;
}
