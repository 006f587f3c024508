/*
 * Holds pure layout arithmetic for the startup splash window. It checks whether a frame is centred
 * and whether the host size changed, and resolves a DPI scale. It converts a DIP size into a
 * physical rectangle centred and clamped inside the work area. Small helpers size fonts and round
 * progress and timing values.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>스플래시 창 위치·크기·패널 레이아웃 순수 상수/계산(Avalonia·WinUI 없음).</summary>
public static class StartupHostLayoutPresenter
{
    public readonly record struct WindowRect(int X, int Y, int Width, int Height);

    public const double CenterEpsilon = 2.0;
    public const double HostSizeEpsilon = 1.0;

    /// <summary>프레임이 호스트 중앙에 <paramref name="epsilon"/> 이내로 놓였는지.</summary>
    public static bool IsFrameCentered(
        double originX,
        double originY,
        double hostW,
        double hostH,
        double frameW,
        double frameH,
        double epsilon = CenterEpsilon)
    {
        // The centred origin is half the leftover space. For example, a host of 800 and a frame of
        // 600 give 100, so an origin of 101.5 passes with the default epsilon of 2.
        var cx = (hostW - frameW) / 2.0;
        var cy = (hostH - frameH) / 2.0;
        return Math.Abs(originX - cx) <= epsilon && Math.Abs(originY - cy) <= epsilon;
    }

    /// <summary>
    /// The comparison is strict, so a change of exactly epsilon counts as changed.
    /// </summary>
    public static bool IsHostSizeUnchanged(
        double hostW,
        double hostH,
        double lastHostW,
        double lastHostH,
        double epsilon = HostSizeEpsilon)
        => Math.Abs(hostW - lastHostW) < epsilon && Math.Abs(hostH - lastHostH) < epsilon;

    /// <summary>바깥(작업 영역) 기준 중앙 오프셋, 창보다 작으면 0.</summary>
    public static int ResolveCenteredOffset(int workExtent, int windowExtent)
    {
        // Integer division truncates, so a work extent of 1001 and a window of 500 give 250. A
        // window larger than the work area gives 0.
        var v = (workExtent - windowExtent) / 2;
        return v < 0 ? 0 : v;
    }

    /// <summary>XamlRoot 스케일이 없으면 창 DPI(48~480)로, 그마저 없으면 1.0.</summary>
    public static double ResolveWindowDpiScale(double xamlRootScale, double windowDpi)
    {
        // A root scale of 0.01 or less counts as absent. A DPI of 144 then gives 1.5, while a DPI
        // outside 48 to 480 falls back to 1.0.
        if (xamlRootScale > 0.01)
            return xamlRootScale;
        if (windowDpi >= 48 && windowDpi <= 480)
            return windowDpi / 96.0;
        return 1.0;
    }

    /// <summary>실제 창 물리 크기가 목표와 허용 오차 이상 다른지.</summary>
    public static bool NeedsStartupWindowResize(
        int actualPhysicalWidth,
        int actualPhysicalHeight,
        int targetPhysicalWidth,
        int targetPhysicalHeight,
        int epsilon = 1)
    {
        // A non-positive actual size never requests a resize. A non-positive epsilon becomes 1,
        // and a difference must exceed it, so being off by exactly one pixel is tolerated.
        if (actualPhysicalWidth <= 0 || actualPhysicalHeight <= 0)
            return false;

        var eps = epsilon > 0 ? epsilon : 1;
        return Math.Abs(actualPhysicalWidth - targetPhysicalWidth) > eps
            || Math.Abs(actualPhysicalHeight - targetPhysicalHeight) > eps;
    }

    public static WindowRect ResolveStartupWindowPhysicalRect(
        int workX,
        int workY,
        int workWidth,
        int workHeight,
        int dipWidth,
        int dipHeight,
        double scale)
    {
        // The size is capped to the work area only when that extent is positive. The clamp below
        // keeps the origin between the work origin and the remaining slack. With a work width of
        // 1920 and a physical width of 1500, x is workX plus 210.
        var effectiveScale = scale <= 0.01 ? 1.0 : scale;
        var w = MainWindowPlacementPresenter.ToPhysical(dipWidth, effectiveScale);
        var h = MainWindowPlacementPresenter.ToPhysical(dipHeight, effectiveScale);
        if (workWidth > 0) w = Math.Min(w, workWidth);
        if (workHeight > 0) h = Math.Min(h, workHeight);
        var x = workX + ResolveCenteredOffset(workWidth, w);
        var y = workY + ResolveCenteredOffset(workHeight, h);
        var maxX = workX + Math.Max(0, workWidth - w);
        var maxY = workY + Math.Max(0, workHeight - h);
        x = Math.Clamp(x, workX, maxX);
        y = Math.Clamp(y, workY, maxY);
        return new WindowRect(x, y, w, h);
    }

    /// <summary>메뉴 글자 크기를 <paramref name="digits"/> 자리로 반올림.</summary>
    public static double RoundMenuFontSize(double menuFontSize, int digits = 1)
        => Math.Round(menuFontSize, digits);

    /// <summary>사이드 패널 글자 크기에 <paramref name="boost"/>를 더하고 <paramref name="floor"/> 하한 적용.</summary>
    public static double ResolveElevatedLabelFontSize(
        double sidePanelFontSize,
        double floor = 17.0,
        double boost = 4.0)
    {
        // A side panel size of 12 plus 4 gives 16, which is raised to the floor of 17. A size of
        // 14 gives 18.
        var raw = sidePanelFontSize + boost;
        return Math.Round(raw < floor ? floor : raw, 1);
    }

    /// <summary>
    /// Progress is clamped to 0 to 1 first. 0.125 gives 12.5, which rounds away from zero to 13.
    /// </summary>
    public static int ResolveDisplayPercent(double progress01)
        => (int)Math.Round(
            Math.Clamp(progress01, 0.0, 1.0) * 100.0,
            MidpointRounding.AwayFromZero);

    /// <summary>
    /// Math.Round uses banker's rounding here, so 2.5 becomes 2 and 3.5 becomes 4.
    /// </summary>
    public static long RoundMilliseconds(double totalMilliseconds) =>
        (long)Math.Round(totalMilliseconds);

    public static int RoundToInt(double value) => (int)Math.Round(value);
}
