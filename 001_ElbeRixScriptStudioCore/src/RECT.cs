/*
 * Native rectangle of four ints. Sequential layout keeps the field order Left, Top, Right, Bottom,
 * 16 bytes in all.
 */
using System.Runtime.InteropServices;

namespace ElbeRix.ScriptStudio.Core
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct RECT
    {
        internal int Left;
        internal int Top;
        internal int Right;
        internal int Bottom;
    }
}
