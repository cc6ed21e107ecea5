/*
 * Win32 scroll-bar constants. HORZ to BOTH (0 to 3) name which bar, and the rest are request codes
 * carried with scroll messages.
 */
namespace WindowsMessages
{
    class SB
    {
        internal const int HORZ = 0;
        internal const int VERT = 1;
        internal const int CTL = 2;
        internal const int BOTH = 3;
        /// <summary>
        /// Each vertical and horizontal pair shares one code, e.g. LINEUP and LINELEFT are both 0.
        /// Whether the message is WM_VSCROLL or WM_HSCROLL tells them apart.
        /// </summary>
        internal const int LINEUP = 0;
        internal const int LINELEFT = 0;
        internal const int LINEDOWN = 1;
        internal const int LINERIGHT = 1;
        internal const int PAGEUP = 2;
        internal const int PAGELEFT = 2;
        internal const int PAGEDOWN = 3;
        internal const int PAGERIGHT = 3;
        internal const int THUMBPOSITION = 4;
        internal const int THUMBTRACK = 5;
        internal const int TOP = 6;
        internal const int LEFT = 6;
        internal const int BOTTOM = 7;
        internal const int RIGHT = 7;
        internal const int ENDSCROLL = 8;
    }
}
