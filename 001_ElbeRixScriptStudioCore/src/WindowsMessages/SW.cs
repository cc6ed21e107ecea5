/*
 * Win32 ShowWindow command codes from 0 to 11, with aliases repeating numbers: SHOWNORMAL and
 * NORMAL are both 1, and SHOWMAXIMIZED and MAXIMIZE are both 3.
 */
namespace WindowsMessages
{
    class SW
    {
        internal const int HIDE = 0;
        internal const int SHOWNORMAL = 1;
        internal const int NORMAL = 1;
        internal const int SHOWMINIMIZED = 2;
        internal const int SHOWMAXIMIZED = 3;
        internal const int MAXIMIZE = 3;
        internal const int SHOWNOACTIVATE = 4;
        internal const int SHOW = 5;
        internal const int MINIMIZE = 6;
        internal const int SHOWMINNOACTIVE = 7;
        internal const int SHOWNA = 8;
        internal const int RESTORE = 9;
        internal const int SHOWDEFAULT = 10;
        internal const int FORCEMINIMIZE = 11;
        /// <summary>
        /// MAX equals FORCEMINIMIZE, the highest command, 11.
        /// </summary>
        internal const int MAX = 11;
        /// <summary>
        /// HIDE_WINDOW through SHOW_OPENNOACTIVATE restate codes 0 to 4 under older names.
        /// </summary>
        internal const int HIDE_WINDOW = 0;
        internal const int SHOW_OPENWINDOW = 1;
        internal const int SHOW_ICONWINDOW = 2;
        internal const int SHOW_FULLSCREEN = 3;
        internal const int SHOW_OPENNOACTIVATE = 4;
        /// <summary>
        /// These four are status codes sent with WM_SHOWWINDOW, not show commands. Their values 1
        /// to 4 overlap the commands, so the message they arrive with decides their meaning.
        /// </summary>
        internal const int PARENTCLOSING = 1;
        internal const int OTHERZOOM = 2;
        internal const int PARENTOPENING = 3;
        internal const int OTHERUNZOOM = 4;
    }
}
