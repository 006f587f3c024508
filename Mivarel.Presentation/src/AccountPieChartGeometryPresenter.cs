using System;

namespace Mivarel.Presentation;

/// <summary>
/// 扇区角度 gap 补偿与小权重兜底（纯计算，无 UI 依赖）。
/// 起始角为 -pi/2（12 点钟方向），顺时针绘制。
/// 每扇区减去固定角度 gap；跨度超过半圆时使用大弧标志。
/// </summary>
public static class AccountPieChartGeometryPresenter
{
    /// <summary>小权重兜底下限，避免零面积退化。</summary>
    public const double MinSweep = 0.0001;

    /// <summary>相邻扇区固定角度间隙（弧度）。</summary>
    public const double GapRadians = 0.03;

    /// <summary>从 12 点顺时针起算的起始角（弧度）。</summary>
    public static double StartAngleRadians => -Math.PI / 2d;

    /// <summary>未 gap 补偿前的原始弧度跨度（含兜底下限）。</summary>
    public static double ResolveRawSweep(double weight) =>
        Math.Max(MinSweep, weight) * Math.PI * 2d;

    /// <summary>减去固定 gap 后弧度跨度；极小权重夹底至 <see cref="MinSweep"/> 避免退化。</summary>
    public static double ResolveSweep(double rawSweep, double gapRadians = GapRadians) =>
        Math.Max(MinSweep, rawSweep - gapRadians);

    /// <summary>单弧是否超过半圆，据此取大弧标志。</summary>
    public static bool IsLargeArc(double sweep) => sweep > Math.PI;

    /// <summary>极坐标转笛卡尔坐标（y 向下）。</summary>
    public static (double X, double Y) PointOnCircle(double center, double radius, double angle) =>
        (center + radius * Math.Cos(angle), center + radius * Math.Sin(angle));
}
