/*
 * Holds one window handle, set once at construction and read back through Handle.
 */
using System;

namespace ElbeRix.ScriptStudio.Core
{
    /// <summary>
    /// One window found by EnumWindows.
    /// </summary>
    internal class EnumWindowsItem
    {
        private IntPtr _handle;

        internal IntPtr Handle
        {
            get { return _handle; }
        }

        internal EnumWindowsItem(IntPtr hWnd)
        {
            _handle = hWnd;
        }
    }
}
