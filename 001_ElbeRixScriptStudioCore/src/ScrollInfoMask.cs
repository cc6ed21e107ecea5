/*
 * Win32 scroll-bar identifiers and SCROLLINFO mask bits, kept as internal enums.
 */
namespace ElbeRix.ScriptStudio.Core
{
    internal enum ScrollBarDirection
    {
        SB_HORZ = 0,
        SB_VERT = 1,
    }

    internal enum ScrollInfoMask
    {
        SIF_RANGE = 0x0001,
        SIF_PAGE = 0x0002,
        SIF_POS = 0x0004,
        SIF_DISABLENOSCROLL = 0x0008,
        SIF_TRACKPOS = 0x0010,
        /// <summary>
        /// Equals 0x17. SIF_DISABLENOSCROLL (0x8) is left out and must be OR-ed in separately.
        /// </summary>
        SIF_ALL = (SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS),
    }
}
