/*
 * Builds the startup-trace lines for the login banner: remote content unchanged, remote content
 * cached, and banner ready. Each line starts with the supplied time in round-trip "O" format and
 * the "[StartupTrace]" tag.
 */
using System;
using System.Globalization;

namespace Mivarel.Presentation;

public static class LoginBannerStartupLogPresenter
{
 /// <summary>
 /// The sha prefix is followed by an ellipsis, showing the hash is shortened.
 /// </summary>
 public static string BuildRemoteUnchangedLog(DateTimeOffset now,string shaPrefix)
 {
  return string.Create(
   CultureInfo.InvariantCulture,
   $"[{now:O}] [StartupTrace] login banner remote unchanged sha={shaPrefix}…");
 }

 public static string BuildRemoteCachedLog(DateTimeOffset now,int bytes,string shaPrefix,string path)
 {
  return string.Create(
   CultureInfo.InvariantCulture,
   $"[{now:O}] [StartupTrace] login banner remote cached bytes={bytes} sha={shaPrefix}… path={path}");
 }

 public static string BuildBannerReadyLog(
  DateTimeOffset now,
  int bytes,
  long readMs,
  long totalMs,
  int pixelWidth,
  int pixelHeight)
 {
  return string.Create(
   CultureInfo.InvariantCulture,
   $"[{now:O}] [StartupTrace] login banner ready bytes={bytes} readMs={readMs} totalMs={totalMs} size={pixelWidth}x{pixelHeight}");
 }
}
