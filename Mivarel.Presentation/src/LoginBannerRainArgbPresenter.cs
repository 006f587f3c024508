/*
 * Supplies the fixed ARGB tuples for the login banner's nodes, node cores and the edges between
 * nodes. NodeCore and Edge share the same RGB and differ only in alpha, 230 versus 90.
 */
namespace Mivarel.Presentation;

public static class LoginBannerRainArgbPresenter
{
 public static (byte A,byte R,byte G,byte B) Node=>(210,0,216,255);

 public static (byte A,byte R,byte G,byte B) NodeCore=>(230,14,137,216);

 public static (byte A,byte R,byte G,byte B) Edge=>(90,14,137,216);
}
