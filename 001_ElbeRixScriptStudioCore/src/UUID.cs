using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{
    /// <summary>
    /// Laid out as the Win32 GUID for interop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct UUID
    {
        internal int Data1;
        internal short Data2;
        internal short Data3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] Data4;
    }
}
