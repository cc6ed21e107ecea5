/*
 * Win32 virtual-key codes for Shift, Ctrl and Alt (VK_MENU).
 */
namespace ElbeRix.ScriptStudio.Core
{
    internal enum VKeys
    {
        VK_SHIFT = 0x10,
        VK_CONTROL = 0x11,
        VK_MENU = 0x12,
    }
}
