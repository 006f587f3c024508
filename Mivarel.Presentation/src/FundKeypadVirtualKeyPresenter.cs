/*
 * Maps virtual-key codes for letters, top-row digits and numpad digits to the lowercase letter or
 * digit character used to prefilter an empty keypad query.
 */
namespace Mivarel.Presentation;

/// <summary>Win32/Avalonia virtual-key → prefilter character for empty keypad queries.</summary>
public static class FundKeypadVirtualKeyPresenter
{
    public const int VirtualKeyA = 0x41;
    public const int VirtualKeyZ = 0x5A;
    public const int VirtualKeyNumber0 = 0x30;
    public const int VirtualKeyNumber9 = 0x39;
    public const int VirtualKeyNumberPad0 = 0x60;
    public const int VirtualKeyNumberPad9 = 0x69;

    public static char MapToChar(int virtualKey)
    {
        // Letters map to lowercase, so 0x43 gives 'a' + 2 = 'c'.
        if (virtualKey is >= VirtualKeyA and <= VirtualKeyZ)
            return (char)('a' + (virtualKey - VirtualKeyA));

        // Top-row digit key codes equal their ASCII digits, so the value comes back unchanged.
        if (virtualKey is >= VirtualKeyNumber0 and <= VirtualKeyNumber9)
            return (char)(VirtualKeyNumber0 + (virtualKey - VirtualKeyNumber0));

        // Numpad codes are shifted onto the ASCII digits, so 0x63 becomes 0x33, which is '3'.
        if (virtualKey is >= VirtualKeyNumberPad0 and <= VirtualKeyNumberPad9)
            return (char)(VirtualKeyNumber0 + (virtualKey - VirtualKeyNumberPad0));

        // Any other key yields '\0', which signals that no character is mapped.
        return '\0';
    }

    public static bool IsDigitOpenKey(int virtualKey)
        => virtualKey is >= VirtualKeyNumber0 and <= VirtualKeyNumber9
           or >= VirtualKeyNumberPad0 and <= VirtualKeyNumberPad9;

    public static bool IsLetterOpenKey(int virtualKey)
        => virtualKey is >= VirtualKeyA and <= VirtualKeyZ;
}
