namespace Mivarel.Presentation;

/// <summary>
/// L1 键盘快捷键的 key 映射表（新增）。把“F 键 / F3 / digit 1..4”到
/// <c>ToolbarNavDiag.Select</c> / <c>ToolbarNavDiag.ClickOrSelect</c> 的 route 别名这一映射下沉为纯函数、
/// 放在平台无关 csproj 的 presenter 层。虚拟键码为 Windows 常量（F3=114、Ctrl数字=49-52 / NumPad1-4=97-100），
/// 存成 presenter 常量以免 Presentation 层新增 Windows.Storage 引用（对齐利用率纪律）。
/// </summary>
public static class ToolbarShortcutKeyPresenter
{
    public const int VirtualKeyF3 = 114;             // Windows 虚拟键码 VK_F3
    public const int VirtualKeyF5 = 116;             // VK_F5，原生命周期由仓库/证券页右侧按钮承接
    public const int VirtualKeyF8 = 119;             // VK_F8
    public const int VirtualKeyF10 = 121;            // VK_F10
    public const int VirtualKeyF12 = 123;            // VK_F12
    public const int VirtualKeyNumber1 = 49;         // VK_NUMBER1 ~ VK_NUMBER4
    public const int VirtualKeyNumber4 = 52;
    public const int VirtualKeyNumberPad1 = 97;      // VK_NUMPAD1 ~ VK_NUMPAD4
    public const int VirtualKeyNumberPad4 = 100;
    public const int VirtualKeyF = 70;               // VK_F 0x46；不映射到 route，单独触发本页 F 键盘搜索

    /// <summary>
    /// 普通快捷键范围只有 F3/F12；F5/F8/F10 是金融终端常见的显式快捷操作键，不进入普通 FN 标记。
    /// </summary>
    public static bool TryMapFunctionAccelerator(int virtualKey, out string accelerator)
    {
        // null! only marks "no match". Callers must check the return value and not read
        // accelerator on false.
        accelerator = virtualKey switch
        {
            VirtualKeyF3 => "F3",
            VirtualKeyF12 => "F12",
            _ => null!,
        };

        return accelerator is not null;
    }

    /// <summary>
    /// F5, F8 and F10 map here and never through TryMapFunctionAccelerator. This keeps them out of
    /// the ordinary FN path.
    /// </summary>
    public static bool TryMapFundActionAccelerator(int virtualKey, out string accelerator)
    {
        accelerator = virtualKey switch
        {
            VirtualKeyF5 => "F5",
            VirtualKeyF8 => "F8",
            VirtualKeyF10 => "F10",
            _ => null!,
        };

        return accelerator is not null;
    }

    /// <summary>映射 Ctrl+digit (49-52) / Ctrl+NumPad (97-100) 为 1..4（对齐原 <c>KeyDispatchers.cs</c>）。</summary>
    public static bool TryMapDigit1To4(int virtualKey, out int digit)
    {
        // On failure, digit is 0, which is outside the valid 1..4 range.
        digit = 0;

        if (virtualKey is >= VirtualKeyNumber1 and <= VirtualKeyNumber4)
        {
            // For the top-row keys, 51 gives 3.
            digit = virtualKey - VirtualKeyNumber1 + 1;
            return true;
        }

        if (virtualKey is >= VirtualKeyNumberPad1 and <= VirtualKeyNumberPad4)
        {
            // For the numeric keypad, 99 gives 3.
            digit = virtualKey - VirtualKeyNumberPad1 + 1;
            return true;
        }

        return false;
    }
}
