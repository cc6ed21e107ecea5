using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{
    /// <summary>
    /// Laid out as the Win32 SCROLLINFO for interop; cbSize must hold the size of the struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SCROLLINFO
    {
        internal uint cbSize;
        internal uint fMask;
        internal int nMin;
        internal int nMax;
        internal uint nPage;
        internal int nPos;
        internal int nTrackPos;
    }
}
