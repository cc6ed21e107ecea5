/*
 * Draws a black-bordered transparent box that the user drags with the left mouse button. A press
 * records the screen cursor position and the control's Location and captures the mouse. Each move
 * then sets Location to the start location plus the cursor's displacement. Release ends the drag
 * and repaints, and BeginCapture starts the same drag from code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Navigation
{
    internal partial class ViewportWindow : UserControl
    {
        private Point _cursorPositionAtStartMouseOperation;
        private Point CursorPositionAtStartMouseOperation
        {
            get { return _cursorPositionAtStartMouseOperation; }
            set { _cursorPositionAtStartMouseOperation = value; }
        }

        private Point _locationAtStartScrolling;
        private Point LocationAtStartScrolling
        {
            get { return _locationAtStartScrolling; }
            set { _locationAtStartScrolling = value; }
        }

        private bool _currentlyScrolling;
        private bool CurrentlyScrolling
        {
            get { return _currentlyScrolling; }
            set { _currentlyScrolling = value; }
        }

        public ViewportWindow()
        {
            InitializeComponent();
            CommonConstructor();
        }

        private void CommonConstructor()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width and height are reduced by one so the right and bottom edges of the one-pixel
            // pen fall inside the client area.
            Rectangle rect = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            e.Graphics.DrawRectangle(Pens.Black, rect);
        }

        private void ViewportWindow_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Screen coordinates are used because the control moves during the drag, which
                // would shift client coordinates under the cursor.
                CursorPositionAtStartMouseOperation = Cursor.Position;
                LocationAtStartScrolling = Location;
                Capture = true;
                CurrentlyScrolling = true;
            }
        }

        private void ViewportWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (CurrentlyScrolling)
            {
                Point vector = new Point();
                vector.X = CursorPositionAtStartMouseOperation.X - Cursor.Position.X;
                vector.Y = CursorPositionAtStartMouseOperation.Y - Cursor.Position.Y;
                // Example: start cursor (100,100) and start location (20,30); with the cursor now
                // at (110,95) the vector is (-10,5) and the location becomes (30,25).
                Location = new Point(LocationAtStartScrolling.X - vector.X, LocationAtStartScrolling.Y - vector.Y);
            }
        }

        private void ViewportWindow_MouseUp(object sender, MouseEventArgs e)
        {
            Capture = false;
            CurrentlyScrolling = false;
            Invalidate(false);
        }

        internal void BeginCapture()
        {
            // The handler reads only the button; the coordinates passed here are ignored.
            ViewportWindow_MouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, Control.MousePosition.X, Control.MousePosition.Y, 0));
        }
    }
}
