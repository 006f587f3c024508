/*
 * Turns exceptions into user-facing failure text, using localized strings from UiMessages with
 * built-in fallbacks. Build returns the exception's own trimmed message, or the local-storage text
 * when that message is blank. BuildLogin and BuildStartup classify the exception through
 * AccountRemoteFeedbackPresenter. Known kinds map to fixed retry or re-login text. Any other kind
 * keeps the raw message only when it contains a CJK ideograph, and otherwise uses the caller's
 * fallback.
 */
using System;
using Mivarel.Application.Ui;
namespace Mivarel.Presentation;
public static class LocalFailureReasonTextHelper
{
 /// <summary>
 /// These are properties, not fields, so each access calls UiMessages.Get again.
 /// </summary>
 public static string LocalStorageException=>UiMessages.Get("LocalFailLocalStorageException", "本地存储异常");
 public static string TimeoutRetry=>UiMessages.Get("LocalFailTimeoutRetry", "连接超时，请稍后重试。");
 public static string NetworkCheck=>UiMessages.Get("LocalFailNetworkCheck", "网络无法连接，请检查网络。");
 public static string ServerRetry=>UiMessages.Get("LocalFailServerRetry", "服务器异常，请稍后重试。");
 public static string TooManyRetry=>UiMessages.Get("LocalFailTooManyRetry", "请求过于频繁，请稍后重试。");
 public static string UnauthorizedRelogin=>UiMessages.Get("LocalFailUnauthorizedRelogin", "登录态校验未通过，请重新登录。");
 public static string LoginFailedRetry=>UiMessages.Get("LocalFailLoginFailedRetry", "登录失败，请稍后重试。");
 public static string StartupFailedRetry=>UiMessages.Get("LocalFailStartupFailedRetry", "基础数据加载失败，请稍后重试。");
 public static string StartupFailed=>UiMessages.Get("LocalFailStartupFailed", "基础数据加载失败");
 public static string CredentialsRequired=>UiMessages.Get("LocalFailCredentialsRequired", "请输入用户名和密码。");

 public static string Build(Exception exception)
 {
  // A null exception throws ArgumentNullException. A null or whitespace message does not throw,
  // because it falls back to the local-storage text.
  ArgumentNullException.ThrowIfNull(exception);
  string raw=exception.Message?.Trim()??string.Empty;
  if(string.IsNullOrWhiteSpace(raw))
  {
   return LocalStorageException;
  }

  return raw;
 }

 public static string BuildLogin(Exception exception)
 {
  return BuildFriendly(exception,LoginFailedRetry,UnauthorizedRelogin);
 }

 public static string BuildStartup(Exception exception)
 {
  return BuildFriendly(exception,StartupFailedRetry,UnauthorizedRelogin);
 }

 /// <summary>
 /// Login and startup differ only in the fallback passed here for unknown kinds. Both use the same
 /// unauthorized text. A new feedback presenter is created on each call.
 /// </summary>
 private static string BuildFriendly(Exception exception,string unknownFallbackText,string unauthorizedText)
 {
  ArgumentNullException.ThrowIfNull(exception);
  var feedbackPresenter=new AccountRemoteFeedbackPresenter();
  var feedback=feedbackPresenter.BuildFailureFeedback(exception);
  return feedback.Kind switch
  {
   AccountFailureKind.Timeout=>TimeoutRetry,
   AccountFailureKind.Network=>NetworkCheck,
   AccountFailureKind.ServerError=>ServerRetry,
   AccountFailureKind.TooManyRequests=>TooManyRetry,
   AccountFailureKind.Unauthorized=>unauthorizedText,
   _=>BuildFriendlyForUnknown(exception,unknownFallbackText)
  };
 }

 private static string BuildFriendlyForUnknown(Exception exception,string unknownFallbackText)
 {
  string raw=exception.Message?.Trim()??string.Empty;
  if(string.IsNullOrWhiteSpace(raw))
  {
   return unknownFallbackText;
  }

  // A message with no ideograph in U+4E00–U+9FFF is replaced by the fallback. For example,
  // "Connection reset" yields unknownFallbackText.
  if(!ContainsCjk(raw))
  {
   return unknownFallbackText;
  }

  return raw;
 }

 private static bool ContainsCjk(string text)
 {
  foreach(char c in text)
  {
   // Checks only the CJK Unified Ideographs block.
   if(c is>='\u4E00'and<='\u9FFF')
   {
    return true;
   }
  }

  return false;
 }
}
