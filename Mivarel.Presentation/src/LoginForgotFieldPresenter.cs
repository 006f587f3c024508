/*
 * Validates the username and contact fields on the forgot-password form using source-generated
 * regexes on trimmed input. A contact containing '@' is checked as an email, and any other contact
 * is checked against the mobile-number pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace Mivarel.Presentation;

public static partial class LoginForgotFieldPresenter
{
 /// <summary>
 /// Accepts 4 to 20 ASCII letters, digits or underscores, and nothing else.
 /// </summary>
 [GeneratedRegex("^[A-Za-z0-9_]{4,20}$")]
 private static partial Regex UsernameRegex();

 [GeneratedRegex(@"^[^\s@]+@[^\s@]+\.[^\s@]+$")]
 private static partial Regex EmailRegex();

 /// <summary>
 /// Requires exactly 11 digits, starting with 1 followed by a digit from 3 to 9.
 /// </summary>
 [GeneratedRegex(@"^1[3-9]\d{9}$")]
 private static partial Regex MobileRegex();

 public static bool IsValidUsername(string text)
 {
  if(string.IsNullOrWhiteSpace(text))
   return false;
  return UsernameRegex().IsMatch(text.Trim());
 }

 public static bool IsValidContact(string text)
 {
  if(string.IsNullOrWhiteSpace(text))
   return false;
  string value=text.Trim();
  // The presence of '@' alone picks the pattern. An input like "a@b" then fails the email check,
  // because that pattern needs a dot after the '@' part.
  if(value.Contains('@'))
   return EmailRegex().IsMatch(value);
  return MobileRegex().IsMatch(value);
 }
}
