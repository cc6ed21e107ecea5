/*
 * Shared drawing settings for the design surface and its navigation view, set once when the type
 * initializes.
 */
using System.Drawing;

namespace ElbeRix.ScriptStudio.Core
{
    /// <summary>
    /// Here we store some application global variables.
    /// </summary> 
    static class Globals
    {
        internal static readonly int GridSpacingInPixels = 40;
        internal static readonly Color GridLinesColor = SystemColors.ControlDark;
        internal static readonly Color DesignSurfaceBackColor = Color.OldLace;
        internal static readonly int PasteOffset = 55;

        internal static readonly Color NavigationControlColor = SystemColors.ControlDarkDark;
        internal static readonly Color NavigationSelectedControlColor = Color.Red;
        /// <summary>
        /// Red, green and blue components with full opacity.
        /// </summary>
        internal static readonly Color NavigationBackColor = Color.FromArgb(221, 201, 165);
        internal static readonly bool DrawEntireControlOnNavigationWindow = false;
        internal static readonly int NavigationBorderSize = 50;

        /// <summary>
        /// One pen, brush and font are shared by all callers, so disposing any of them would break
        /// every later use.
        /// </summary>
        internal static readonly Pen BlackPen = new Pen(Color.Black);
        internal static readonly Brush BlackBrush = new SolidBrush(Color.Black);

        internal static readonly Font StandardFont = new Font("Arial", 8.0f);
    }
}
