/*
 * Returns the fixed ARGB tuples for the forgot-password screen. Focus, rule satisfaction and hover
 * switch between two tuples. Some values repeat: FieldError equals StrengthRed, StrengthGreen
 * equals the satisfied rule, and StrengthGray equals the unfocused border.
 */
namespace Mivarel.Presentation;

public static class LoginForgotChromeArgbPresenter
{
 public static (byte A,byte R,byte G,byte B) ResolveBorder(bool focused)
 {
  if(focused)
   return (255,14,137,216);
  return (255,48,52,59);
 }

 public static (byte A,byte R,byte G,byte B) ResolveRule(bool satisfied)
 {
  if(satisfied)
   return (255,0,214,107);
  return (255,139,149,163);
 }

 public static (byte A,byte R,byte G,byte B) FieldError=>(
  255,
  255,
  59,
  66);

 public static (byte A,byte R,byte G,byte B) StrengthGray=>(255,48,52,59);

 public static (byte A,byte R,byte G,byte B) StrengthRed=>(
  255,
  255,
  59,
  66);

 public static (byte A,byte R,byte G,byte B) StrengthYellow=>(
  255,
  232,
  168,
  56);

 public static (byte A,byte R,byte G,byte B) StrengthGreen=>(
  255,
  0,
  214,
  107);

 public static (byte A,byte R,byte G,byte B) BackCircleFill(bool hover)
 {
  if(hover)
   return (255,38,42,50);
  // Alpha 0 makes the fill fully transparent when the pointer is not hovering.
  return (0,0,0,0);
 }

 public static (byte A,byte R,byte G,byte B) BackCircleStroke(bool hover)
 {
  if(hover)
   return (255,74,80,92);
  return (255,58,63,73);
 }

 public static (byte A,byte R,byte G,byte B) BackArrowStroke(bool hover)
 {
  if(hover)
   return (255,214,218,224);
  return (255,139,149,163);
 }
}
