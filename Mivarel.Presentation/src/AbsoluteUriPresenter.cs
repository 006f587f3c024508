/*
 * Turns configured URL strings into absolute Uri values, falling back to a given default when the
 * input is blank or not absolute.
 */
namespace Mivarel.Presentation;

/// <summary>始终下载须为绝对 URL（Github raw、CDN、局域网 http 等）。</summary>
public static class AbsoluteUriPresenter
{
   public static bool TryCreate(string? url, out Uri? uri)
   {
      uri = null;
      if (string.IsNullOrWhiteSpace(url)) return false;
      return Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri);
   }

   /// <summary>
   /// The fallback goes through new Uri, so a fallback string that is not a valid absolute URI
   /// throws UriFormatException.
   /// </summary>
   public static Uri ResolveConfiguredOrDefault(string? configured, string fallbackAbsolute)
      => TryCreate(configured, out var u) && u is not null ? u : new Uri(fallbackAbsolute);
}
