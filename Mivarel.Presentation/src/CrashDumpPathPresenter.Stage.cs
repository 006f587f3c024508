namespace Mivarel.Presentation;

public static partial class CrashDumpPathPresenter
{
    /// <summary>
    /// Turns a stage name into a file-name-safe token: letters, digits, '-' and '_' are kept, every
    /// other character becomes '_'. A blank stage gives "unknown".
    /// </summary>
    private static string SanitizeStageToken(string stage)
    {
        if (string.IsNullOrWhiteSpace(stage))
        {
            return "unknown";
        }

        var chars = stage.Trim().ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            var c = chars[i];
            if (!char.IsAsciiLetterOrDigit(c) && c != '-' && c != '_')
            {
                chars[i] = '_';
            }
        }

        return new string(chars);
    }
}
