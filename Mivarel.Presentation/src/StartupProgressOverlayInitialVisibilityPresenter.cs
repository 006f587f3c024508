/*
 * Holds the single visibility value the overlay's XAML must start with, compared ordinally and
 * case-sensitively.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>Startup overlay initial XAML visibility.</summary>
public static class StartupProgressOverlayInitialVisibilityPresenter
{
    public const string ExpectedXamlVisibility = "Collapsed";

    public static bool IsValidInitialXamlVisibility(string visibility)
        => string.Equals(visibility, ExpectedXamlVisibility, StringComparison.Ordinal);
}
