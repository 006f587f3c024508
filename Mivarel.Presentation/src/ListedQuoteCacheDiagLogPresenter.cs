/*
 * Builds the one-line diagnostic messages for loading, saving, background loading and applying the
 * listed-quote cache. Each message is a space-separated "key=value" line or a "soft-fail" prefix
 * followed by the caller's text. Formatting goes through the invariant culture, so numbers read
 * the same on any machine locale. The methods only format strings and keep no state.
 */
using System;using System.Globalization;
namespace Mivarel.Presentation;
public static class ListedQuoteCacheDiagLogPresenter
{
 public static string BuildLoadedLog(int rows,int valid,string savedAt,string tradeDay)
 {
  return string.Create(CultureInfo.InvariantCulture,$"loaded rows={rows} valid={valid} savedAt={savedAt} tradeDay={tradeDay}");
 }

 public static string BuildLoadSoftFailLog(string message)
 {
  return string.Create(CultureInfo.InvariantCulture,$"load soft-fail {message}");
 }

 public static string BuildPersistedLog(int rows,string tradeDay)
 {
  return string.Create(CultureInfo.InvariantCulture,$"persisted rows={rows} tradeDay={tradeDay}");
 }

 public static string BuildSaveSoftFailLog(string message)
 {
  return string.Create(CultureInfo.InvariantCulture,$"save soft-fail {message}");
 }

 public static string BuildBgLoadSoftFailLog(string message)
 {
  return string.Create(CultureInfo.InvariantCulture,$"bg-load soft-fail {message}");
 }

 /// <summary>
 /// The short overload logs -1 for viewportStart, viewportEnd and totalVisible, because it
 /// delegates to the full overload with those fixed values.
 /// </summary>
 public static string BuildApplyToBindLog(int rows,int applied,int cacheTotal)
 {
  return BuildApplyToBindLog(rows,applied,cacheTotal,-1,-1,-1);
 }

 public static string BuildApplyToBindLog(int rows,int applied,int cacheTotal,
  int viewportStart,int viewportEnd,int totalVisible)
 {
  // The integers are printed as given. A negative value, such as the -1 from the short overload,
  // appears literally as "viewportStart=-1".
  return string.Create(CultureInfo.InvariantCulture,
   $"apply-to-bind rows={rows} applied={applied} cacheTotal={cacheTotal} viewportStart={viewportStart} viewportEnd={viewportEnd} totalVisible={totalVisible}");
 }

 public static string BuildApplySoftFailLog(string message)
 {
  return string.Create(CultureInfo.InvariantCulture,$"apply soft-fail {message}");
 }
}
