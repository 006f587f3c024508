namespace Mivarel.Presentation;

/// <summary>
/// Unified disabled / keyboard-focus visual keys for board action buttons (WPF).
/// </summary>
public static class ButtonDisabledFocusVisualPresenter
{
    /// <summary>FocusVisualStyle margin for InnerFocusRectangle pen (inner ring).</summary>
    public const string FocusVisualMargin = "-3";

    public static IReadOnlyList<string> RequiredDisabledBrushKeys { get; } = new[]
    {
        "ButtonBackgroundDisabled",
        "ButtonForegroundDisabled",
        "ButtonBorderBrushDisabled",
    };

    public static IReadOnlyList<string> RequiredFocusVisualBrushKeys { get; } = new[]
    {
        "FocusVisualPrimaryBrush",
        "FocusVisualSecondaryBrush",
    };

    /// <summary>Minimal contract: dictionary text declares all disabled + focus-visual keys.</summary>
    public static bool ThemeDictionaryDefinesAll(string themeDictionaryXaml)
    {
        // Blank text never defines the keys.
        if (string.IsNullOrWhiteSpace(themeDictionaryXaml))
        {
            return false;
        }

        foreach (var key in RequiredDisabledBrushKeys)
        {
            // This is a plain text search for x:Key="name", so a key in a comment or a different
            // attribute spelling changes the result.
            if (!themeDictionaryXaml.Contains($"x:Key=\"{key}\"", StringComparison.Ordinal))
            {
                return false;
            }
        }

        foreach (var key in RequiredFocusVisualBrushKeys)
        {
            if (!themeDictionaryXaml.Contains($"x:Key=\"{key}\"", StringComparison.Ordinal))
            {
                return false;
            }
        }

        return true;
    }
}
