/*
 * Computes the geometry for the login banner animation: drift bounds, clamped drift endpoints,
 * opacity pulse ranges, the link distance in pixels and the edge opacity.
 */
using System;

namespace Mivarel.Presentation;

public static class LoginBannerRainMetricsPresenter
{
 public const float LinkDistanceNorm=0.42f;

 public static (
  float MinX,
  float MaxX,
  float MinY,
  float MaxY) ResolveDriftBounds(float width,float height,float size)
 {
  // Keeps a 2-pixel margin on each side. For width=100 and size=10, maxX is 88. When the item does
  // not fit, for example width=12 and size=10, maxX is raised to 3.
  float minX=2;
  float maxX=Math.Max(3,width-size-2);
  float minY=2;
  float maxY=Math.Max(3,height-size-2);
  return (minX,maxX,minY,maxY);
 }

 public static (
  float MinX,
  float MaxX,
  float MinY,
  float MaxY) ResolveDriftEndpoints(
  float x,
  float y,
  float ampX,
  float ampY,
  float minX,
  float maxX,
  float minY,
  float maxY)
 {
  // Each endpoint is clamped on its own. For example, x=5, ampX=10 and minX=2 gives fromX=2 and
  // toX=15.
  float fromX=Math.Clamp(x-ampX,minX,maxX);
  float toX=Math.Clamp(x+ampX,minX,maxX);
  float fromY=Math.Clamp(y-ampY,minY,maxY);
  float toY=Math.Clamp(y+ampY,minY,maxY);
  return (fromX,toX,fromY,toY);
 }

 public static (float To,float From) ResolveOpacityPulse(float baseOpacity)
 {
  // For base 0.5 this gives to=0.7 and from=0.35. A base of 0.9 gives to=0.95 and from=0.75.
  float to=Math.Clamp(baseOpacity+0.2f,0.35f,0.95f);
  float from=Math.Clamp(baseOpacity-0.15f,0.25f,0.85f);
  return (to,from);
 }

 public static float ResolveLinkDistancePx(
  float width,
  float height,
  float linkDistanceNorm=LinkDistanceNorm)
 {
  // Scales with the shorter side. For 400x300, the default 0.42 gives 126 pixels.
  return linkDistanceNorm*Math.Min(width,height);
 }

 public static float ResolveEdgeOpacity(float distSq,float linkPx)
 {
  // Fades linearly with distance. At distance 0 the opacity is 0.63, and at exactly linkPx it is
  // 0.28. distSq is squared, so the square root is taken here.
  return 0.28f+((1-MathF.Sqrt(distSq)/linkPx)*0.35f);
 }
}
