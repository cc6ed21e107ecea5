using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{
    /// <summary>
    /// Laid out as the Win32 POINT for interop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        internal int X;
        internal int Y;
    }
}
