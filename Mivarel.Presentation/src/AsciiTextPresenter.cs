namespace Mivarel.Presentation;

/// <summary>
/// ASCII 文本判定。
/// </summary>
public static class AsciiTextPresenter
{
    /// <summary>
    /// 是否「纯 ASCII」：逐 char 判断，任一字符码点 &gt; 127 则 false。
    /// </summary>
    public static bool IsPureAscii(string text)
    {
        foreach (var ch in text)
        {
            // Compares UTF-16 code units against 127; surrogate pairs also exceed it and return
            // false. Empty text is true, null throws.
            if (ch > sbyte.MaxValue)
            {
                return false;
            }
        }

        return true;
    }
}
