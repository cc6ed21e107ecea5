/*
 * Draws a scaled map of a design surface's task controls and lets the user drag a viewport frame
 * across it to scroll that surface. Changes on the referenced surface (tasks added, moved or
 * selected, zoom, surface moves, snippet swaps) and resizes of this control set Dirty, which
 * restarts a 250 ms timer so that a burst of changes leads to one RefreshView. RefreshView renders
 * the bitmap, stores the scale and offset in the Last* properties and places uxViewportWindow.
 * Moving that window runs AlignContainedDesignSurfaceWithViewport, which reads those stored values
 * to move the surface. The CurrentlyMovingViewport and CurrentlyRefreshingView flags keep each
 * direction from feeding back into the other.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ElbeRix.ScriptStudio.Core.Navigation;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Design
{
    internal class BirdsEyeView : UserControl
    {
        /// <summary>
        /// Raised on mouse-up over the viewport window, after the drag has been committed, with
        /// that window as sender and its MouseEventArgs.
        /// </summary>
        internal event EventHandler ReleaseCapture;

        #region Private members

        float _zoomFactor = 1f;

        /// <summary>
        /// Surface being mapped; assign it only through ReferencedDesignSurface so the event
        /// handlers move with it.
        /// </summary>
        DesignSurface _referencedDesignSurface;

        /// <summary>
        /// When false, the dirty timer is never started, and the map is rebuilt only when this
        /// control becomes visible.
        /// </summary>
        bool _autoRefresh = true;

        bool _dirty;

        SolidBrush _viewportBrush;

        SolidBrush _selectedControlBrush;

        SolidBrush _unselectedControlBrush;

        /// <summary>
        /// True while the mouse is held on the viewport window and while RefreshView repositions
        /// it; RefreshView returns early and surface moves do not mark the view dirty.
        /// </summary>
        bool _currentlyMovingViewport;

        /// <summary>
        /// True only while RefreshView moves and sizes the viewport window, so those Move events do
        /// not scroll the surface.
        /// </summary>
        bool _currentlyRefreshingView;

        Size _lastBitmapSize;

        float _lastScale;

        Point _lastControlOffset;

        #endregion Private members

        #region Public properties

        /// <summary>
        /// Every handler is removed from the previous surface before any is added to the new one,
        /// so reassigning the same surface still leaves one subscription per event. A non-null
        /// value shows the view and schedules a refresh; null hides it.
        /// </summary>
        internal DesignSurface ReferencedDesignSurface
        {
            get { return _referencedDesignSurface; }
            set
            {
                // Cancels a pending refresh meant for the old surface before the handlers are
                // swapped.
                Dirty = false;

                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged -= new EventHandler(ReferencedDesignSurface_SnippetChanged);
                    _referencedDesignSurface.uxContainedDesignSurface.TaskAdded -= new TaskEventHandler(uxContainedDesignSurface_TaskAdded);
                    _referencedDesignSurface.uxContainedDesignSurface.TaskMoved -= new TaskEventHandler(uxContainedDesignSurface_TaskMoved);
                    _referencedDesignSurface.uxContainedDesignSurface.TasksSelected -= new TaskControlsSelectedEventHandler(uxContainedDesignSurface_TasksSelected);
                    _referencedDesignSurface.uxContainedDesignSurface.ZoomFactorChanged -= new EventHandler(uxContainedDesignSurface_ZoomFactorChanged);
                    _referencedDesignSurface.uxContainedDesignSurface.Move -= new EventHandler(uxContainedDesignSurface_Move);
                    _referencedDesignSurface.Disposed -= new EventHandler(_referencedDesignSurface_Disposed);
                }

                _referencedDesignSurface = value;

                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged += new EventHandler(ReferencedDesignSurface_SnippetChanged);
                    _referencedDesignSurface.uxContainedDesignSurface.TaskAdded += new TaskEventHandler(uxContainedDesignSurface_TaskAdded);
                    _referencedDesignSurface.uxContainedDesignSurface.TaskMoved += new TaskEventHandler(uxContainedDesignSurface_TaskMoved);
                    _referencedDesignSurface.uxContainedDesignSurface.TasksSelected += new TaskControlsSelectedEventHandler(uxContainedDesignSurface_TasksSelected);
                    _referencedDesignSurface.uxContainedDesignSurface.ZoomFactorChanged += new EventHandler(uxContainedDesignSurface_ZoomFactorChanged);
                    _referencedDesignSurface.uxContainedDesignSurface.Move += new EventHandler(uxContainedDesignSurface_Move);
                    _referencedDesignSurface.Disposed += new EventHandler(_referencedDesignSurface_Disposed);
                    
                    this.Visible = true;

                    Dirty = true;
                }
                else
                {
                    this.Visible = false;
                }

            }
        }

        /// <summary>
        /// Throws NullReferenceException when no surface is referenced, so callers must check
        /// ReferencedDesignSurface first, as uxViewportWindow_Move does.
        /// </summary>
        ContainedDesignSurface ContainedDesignSurface
        {
            get { return ReferencedDesignSurface.uxContainedDesignSurface; }
        }

        internal float ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; }
        }

        /// <summary>
        /// Each true assignment stops and restarts the timer, so the 250 ms wait starts again at
        /// the latest change: three changes 100 ms apart give one refresh 250 ms after the third.
        /// False cancels the pending tick. With AutoRefresh off, only the flag changes.
        /// </summary>
        bool Dirty
        {
            get
            {
                return _dirty;
            }
            set
            {
                _dirty = value;
                if (this.AutoRefresh)
                {
                    if (_dirty)
                    {
                        uxDirtyTimer.Stop();
                        uxDirtyTimer.Start();
                    }
                    else
                    {
                        uxDirtyTimer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Each of the three brushes is created on first use from a Globals colour and then reused,
        /// so later changes to that Globals value are not picked up; Dispose releases them.
        /// </summary>
        SolidBrush ViewportBrush
        {
            get
            {
                if (_viewportBrush == null)
                {
                    _viewportBrush = new SolidBrush(Globals.DesignSurfaceBackColor);
                }
                return _viewportBrush;
            }
        }

        SolidBrush SelectedControlBrush
        {
            get
            {
                if (_selectedControlBrush == null)
                {
                    _selectedControlBrush = new SolidBrush(Globals.NavigationSelectedControlColor);
                }
                return _selectedControlBrush;
            }
        }

        SolidBrush UnselectedControlBrush
        {
            get
            {
                if (_unselectedControlBrush == null)
                {
                    _unselectedControlBrush = new SolidBrush(Globals.NavigationControlColor);
                }
                return _unselectedControlBrush;
            }
        }

        bool CurrentlyMovingViewport
        {
            get { return _currentlyMovingViewport; }
            set { _currentlyMovingViewport = value; }
        }

        bool CurrentlyRefreshingView
        {
            get { return _currentlyRefreshingView; }
            set { _currentlyRefreshingView = value; }
        }

        internal bool AutoRefresh
        {
            get { return _autoRefresh; }
            private set { _autoRefresh = value; }
        }

        /// <summary>
        /// Centre of the viewport frame in screen coordinates. With the designer layout, location
        /// (28,28) and size (102,99) give (79,77) in this control, because the halves use integer
        /// division, before PointToScreen converts the point.
        /// </summary>
        internal Point ViewportCenterOnScreen
        {
            get
            {
                Point locationInNavigation = this.uxViewportWindow.Location;
                locationInNavigation.Offset(this.uxViewportWindow.Width / 2, this.uxViewportWindow.Height / 2);
                Point locationOnScreen = this.PointToScreen(locationInNavigation);
                return locationOnScreen;
            }
        }

        /// <summary>
        /// The three Last* values are written by the last RefreshView that drew a bitmap and are
        /// read by AlignContainedDesignSurfaceWithViewport to map the frame back to surface
        /// coordinates.
        /// </summary>
        Size LastBitmapSize
        {
            get { return _lastBitmapSize; }
            set { _lastBitmapSize = value; }
        }

        float LastScale
        {
            get { return _lastScale; }
            set { _lastScale = value; }
        }

        Point LastControlOffset
        {
            get { return _lastControlOffset; }
            set { _lastControlOffset = value; }
        }

        #endregion Public properties

        #region Event handlers

        /// <summary>
        /// Reassigning runs the setter again, which unhooks, rehooks and marks the view dirty; a
        /// sender that is not a DesignSurface becomes null and hides the view.
        /// </summary>
        void ReferencedDesignSurface_SnippetChanged(object sender, EventArgs e)
        {
            DesignSurface temporaryRef = sender as DesignSurface;
            ReferencedDesignSurface = temporaryRef;
        }

        void uxContainedDesignSurface_TaskAdded(object sender, TaskEventArgs e)
        {
            Dirty = true;
        }

        void uxContainedDesignSurface_TaskMoved(object sender, TaskEventArgs e)
        {
            Dirty = true;
        }

        void uxDirtyTimer_Tick(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// The map scale depends on this control's width and height, so a resize needs a new
        /// bitmap.
        /// </summary>
        private void Navigation_Resize(object sender, EventArgs e)
        {
            Dirty = true;
        }

        private void uxContainedDesignSurface_TasksSelected(object sender, TaskControlsSelectedEventArgs e)
        {
            Dirty = true;
        }

        private void uxContainedDesignSurface_ZoomFactorChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        /// <summary>
        /// Moves caused by dragging the viewport are skipped here; mouse-up marks the view dirty
        /// once instead.
        /// </summary>
        void uxContainedDesignSurface_Move(object sender, EventArgs e)
        {
            if (!CurrentlyMovingViewport)
                Dirty = true;
        }

        private void uxViewportWindow_Move(object sender, EventArgs e)
        {
            // Mono scales the controls for its font while they are built, before any surface
            // is referenced; there is nothing to align then.
            if (ReferencedDesignSurface == null)
                return;
            AlignContainedDesignSurfaceWithViewport();
        }

        /// <summary>
        /// Holds off RefreshView and surface-move dirtiness for the length of the drag.
        /// </summary>
        private void uxViewportWindow_MouseDown(object sender, MouseEventArgs e)
        {
            CurrentlyMovingViewport = true;
        }

        private void uxViewportWindow_MouseUp(object sender, MouseEventArgs e)
        {
            // Cleared before Dirty is set so that the refresh the timer triggers is not skipped.
            CurrentlyMovingViewport = false;
            // The contained surface adjusts its size for its new position before the map is
            // rebuilt and listeners are told the drag ended.
            ContainedDesignSurface.AdjustSurfaceSize(true);
            Dirty = true;
            if (ReleaseCapture != null)
                ReleaseCapture(sender, e);
        }

        /// <summary>
        /// Detaching hides this view and removes its handlers from the disposed surface.
        /// </summary>
        void _referencedDesignSurface_Disposed(object sender, EventArgs e)
        {
            this.ReferencedDesignSurface = null;
        }

        /// <summary>
        /// With AutoRefresh off, becoming visible is what rebuilds the map; with it on, the timer
        /// does.
        /// </summary>
        private void BirdsEyeView_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && !this.AutoRefresh)
            {
                RefreshView();
            }
        }

        #endregion Event handlers

        #region Private methods

        /// <summary>
        /// Creates a new BirdsEyeView object.
        /// </summary>
        public BirdsEyeView()
        {
            InitializeComponent();
            CommonConstructor();
        }

        internal BirdsEyeView(DesignSurface referencedDesignSurface, bool autoRefresh)
        {
            InitializeComponent();
            CommonConstructor();

            // AutoRefresh is set before the surface so that the Dirty = true inside the surface
            // setter already follows the chosen mode; with false, no timer is started.
            this.AutoRefresh = autoRefresh;
            this.ReferencedDesignSurface = referencedDesignSurface;
        }

        /// <summary>
        /// Performs the common constructor tasks for this class.
        /// </summary>
        private void CommonConstructor()
        {
            // Lets BackColor take a colour whose alpha is below 255 without Windows Forms
            // rejecting it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Globals.NavigationBackColor;
        }

        internal void BeginCapture()
        {
            // Passes the capture to the viewport window; its end is reported through
            // ReleaseCapture on mouse-up.
            uxViewportWindow.BeginCapture();
        }

        /// <summary>
        /// Rebuilds the map bitmap and repositions the frame; it does nothing while the viewport is
        /// being dragged or when no surface is referenced. If the combined rectangle has no area,
        /// only Dirty changes and the frame stays hidden.
        /// </summary>
        void RefreshView()
        {
            if (!CurrentlyMovingViewport)
            {
                if (this.ReferencedDesignSurface != null)
                {
                    this.Dirty = false;

                    this.uxViewportWindow.Visible = false;

                    // Area to map: the bounds of the surface's child controls, widened to take in
                    // the visible part of the surface and padded by NavigationBorderSize.
                    ScalingRectangle sourceRect = ScalingRectangle.FromChildControls(ContainedDesignSurface, 0);
                    ScalingRectangle viewportScalingRect = new ScalingRectangle(ContainedDesignSurface.ViewportBounds);
                    sourceRect.InflateToContain(viewportScalingRect.UnscaledRectangleF);
                    sourceRect.Inflate(Globals.NavigationBorderSize, Globals.NavigationBorderSize);

                    // scale so that the bitmap fits into this navigation control
                    float scaleFactorWidth = this.Width / sourceRect.UnscaledRectangleF.Width;
                    float scaleFactorHeight = this.Height / sourceRect.UnscaledRectangleF.Height;
                    // The smaller ratio wins so that both sides fit: a 200x150 control and a
                    // 1000x500 area give 0.2 and 0.3, so 0.2 and a 200x100 map.
                    LastScale = scaleFactorWidth < scaleFactorHeight ? scaleFactorWidth : scaleFactorHeight;
                    sourceRect.ScaleFactor = LastScale;
                    viewportScalingRect.ScaleFactor = LastScale;

                    ScalingRectangle birdsEyeViewRectangle = new ScalingRectangle(sourceRect.ScaledRectangle);
                    // Holds the viewport in map pixels; it is shifted below and becomes the
                    // frame's position.
                    Rectangle inflateToContain = viewportScalingRect.ScaledRectangle;
                    birdsEyeViewRectangle.InflateToContain(inflateToContain);

                    if (birdsEyeViewRectangle.UnscaledRectangleF.Width > 0 &&
                        birdsEyeViewRectangle.UnscaledRectangleF.Height > 0)
                    {
                        // Negating the map rectangle's origin shifts everything so that origin
                        // lands on bitmap pixel (0,0): a location of (-20,10) gives an offset of
                        // (20,-10).
                        LastControlOffset = new Point(-birdsEyeViewRectangle.ScaledRectangle.Location.X, -birdsEyeViewRectangle.ScaledRectangle.Location.Y);

                        Bitmap bmp = new Bitmap(birdsEyeViewRectangle.ScaledRectangle.Width, birdsEyeViewRectangle.ScaledRectangle.Height);
                        Graphics g = Graphics.FromImage(bmp);



                        // The border term is multiplied by 0.0, so the shift equals
                        // LastControlOffset. The same expression appears in
                        // AlignContainedDesignSurfaceWithViewport, and the two must stay equal for
                        // a drag to land where the frame shows.
                        inflateToContain.Offset((int)(LastControlOffset.X - (Globals.NavigationBorderSize * LastScale / 2 * 0.0)), (int)(LastControlOffset.Y - (Globals.NavigationBorderSize * LastScale / 2 * 0.0)));
                        // The viewport area is filled first so the task rectangles painted next
                        // are drawn over it.
                        g.FillRectangle(ViewportBrush, inflateToContain);

                        PaintChildControlsOntoImage(ContainedDesignSurface, LastControlOffset, LastScale, g);
                        g.Dispose();

                        LastBitmapSize = bmp.Size;

                        // The old image is disposed only after the new one is assigned, so the
                        // control never paints a disposed bitmap.
                        Image existing = this.BackgroundImage;
                        this.BackgroundImage = bmp;
                        if (existing != null)
                            existing.Dispose();

                        // update viewport
                        CurrentlyRefreshingView = true;
                        // Both flags are raised so the Move events from repositioning the frame
                        // neither scroll the surface nor mark the view dirty.
                        CurrentlyMovingViewport = true;

                        // BackgroundImageLayout is Zoom, which centres the bitmap, so half the
                        // size difference is added as a margin: a 200x150 control with a 200x100
                        // bitmap places the frame 25 pixels below its bitmap position.
                        this.uxViewportWindow.Left = inflateToContain.Left + this.Width / 2 - birdsEyeViewRectangle.ScaledRectangle.Width / 2;
                        this.uxViewportWindow.Top = inflateToContain.Top + this.Height / 2 - birdsEyeViewRectangle.ScaledRectangle.Height / 2;
                        this.uxViewportWindow.Width = inflateToContain.Width;
                        this.uxViewportWindow.Height = inflateToContain.Height;

                        this.uxViewportWindow.Visible = true;

                        CurrentlyRefreshingView = false;
                        CurrentlyMovingViewport = false;
                    }

                }
            }
        }

        /// <summary>
        /// Reverses the frame placement from RefreshView: it removes the centring margin, undoes
        /// LastControlOffset, scales by 1/LastScale and moves the surface by the negated result so
        /// the framed area becomes the visible one. With scale 0.2, offset (0,0) and the frame at
        /// bitmap (40,30), the surface moves to (-200,-150).
        /// </summary>
        void AlignContainedDesignSurfaceWithViewport()
        {
            if (!CurrentlyRefreshingView)
            {
                Rectangle viewportBounds = this.uxViewportWindow.Bounds;

                ScalingRectangle viewportBoundsScaled = new ScalingRectangle(
                    this.uxViewportWindow.Bounds.Left - this.Width / 2 + LastBitmapSize.Width / 2,
                    this.uxViewportWindow.Bounds.Top - this.Height / 2 + LastBitmapSize.Height / 2,
                    this.uxViewportWindow.Width, this.uxViewportWindow.Height);

                viewportBoundsScaled.Offset(-1 * (int)(LastControlOffset.X - (Globals.NavigationBorderSize * LastScale / 2 * 0.0)), -1 * (int)(LastControlOffset.Y - (Globals.NavigationBorderSize * LastScale / 2 * 0.0)));
                viewportBoundsScaled.ScaleFactor = 1 / LastScale;

                Rectangle boundsUnscaled = viewportBoundsScaled.ScaledRectangle;

                ContainedDesignSurface.Left = -boundsUnscaled.Left;
                ContainedDesignSurface.Top = -boundsUnscaled.Top;
            }
        }

        /// <summary>
        /// Paints one rectangle for each direct TaskControl child of parentControl, using the
        /// selected or unselected brush; other children and nested controls are not drawn.
        /// </summary>
        private void PaintChildControlsOntoImage(Control parentControl, Point offsetControls, float scale, Graphics g)
        {
            foreach (Control child in parentControl.Controls)
            {
                if (!Globals.DrawEntireControlOnNavigationWindow)
                {
                    TaskControl taskControlChild = child as TaskControl;
                    if (taskControlChild != null)
                    {
                        Brush brush = UnselectedControlBrush;
                        if (taskControlChild != null)
                        {
                            if (taskControlChild.Selected)
                            {
                                brush = SelectedControlBrush;
                            }
                        }

                        ScalingRectangle rect = new ScalingRectangle(taskControlChild);
                        rect.ScaleFactor = scale;
                        Rectangle childRect = rect.ScaledRectangle;
                        childRect.Offset(offsetControls);
                        
                        // Tiny tasks are widened to at least 3 pixels so they stay visible: a task
                        // 10 pixels wide at scale 0.2 gives 2 and is drawn as 3.
                        if (childRect.Width < 3)
                        {
                            childRect = new Rectangle(childRect.X, childRect.Y, 3, childRect.Height);
                        }

                        if (childRect.Height < 3)
                        {
                            childRect = new Rectangle(childRect.X, childRect.Y, childRect.Width, 3);
                        }

                        if (Globals.DrawEntireControlOnNavigationWindow)
                        {
                            // perfomance intensive because of DrawToBitmap() method, use only for testing
                            Bitmap bmp = new Bitmap(taskControlChild.Width, taskControlChild.Height);
                            taskControlChild.DrawToBitmap(bmp, taskControlChild.ClientRectangle);
                            g.DrawImage(bmp, childRect, taskControlChild.ClientRectangle, GraphicsUnit.Pixel);
                            bmp.Dispose();
                        }
                        else
                        {
                            g.FillRectangle(brush, childRect);
                        }
                    }
                }
            }
        }

        #endregion Private methods

        #region Windows generated code

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Lets go of the surface's events and of the brushes and map this view made.
                this.ReferencedDesignSurface = null;
                // The brushes stay null until first used and BackgroundImage until the first
                // refresh, hence the null test; the current bitmap is the last one RefreshView
                // made.
                foreach (IDisposable made in new IDisposable[] { _viewportBrush, _selectedControlBrush, _unselectedControlBrush, this.BackgroundImage })
                {
                    if (made != null)
                    {
                        made.Dispose();
                    }
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxDirtyTimer = new System.Windows.Forms.Timer(this.components);
            this.uxViewportWindow = new ElbeRix.ScriptStudio.Core.Navigation.ViewportWindow();
            this.SuspendLayout();
            // 
            // uxDirtyTimer
            // 
            this.uxDirtyTimer.Interval = 250;
            this.uxDirtyTimer.Tick += new System.EventHandler(this.uxDirtyTimer_Tick);
            // 
            // uxViewportWindow
            // 
            this.uxViewportWindow.BackColor = System.Drawing.Color.Transparent;
            this.uxViewportWindow.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.uxViewportWindow.Location = new System.Drawing.Point(28, 28);
            this.uxViewportWindow.Name = "uxViewportWindow";
            this.uxViewportWindow.Size = new System.Drawing.Size(102, 99);
            this.uxViewportWindow.TabIndex = 0;
            this.uxViewportWindow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.uxViewportWindow_MouseUp);
            this.uxViewportWindow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uxViewportWindow_MouseDown);
            this.uxViewportWindow.Move += new System.EventHandler(this.uxViewportWindow_Move);
            // 
            // BirdsEyeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Controls.Add(this.uxViewportWindow);
            this.Name = "BirdsEyeView";
            this.Resize += new System.EventHandler(this.Navigation_Resize);
            this.VisibleChanged += new System.EventHandler(this.BirdsEyeView_VisibleChanged);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Ticks 250 ms after the last Dirty = true and runs RefreshView, which sets Dirty to false
        /// and so stops the timer; if RefreshView returns early, the timer keeps ticking every 250
        /// ms until a refresh goes through.
        /// </summary>
        private Timer uxDirtyTimer;

        /// <summary>
        /// Draggable frame over the map that marks the visible part of the surface; its Move event
        /// drives AlignContainedDesignSurfaceWithViewport.
        /// </summary>
        private ViewportWindow uxViewportWindow;

        #endregion Component Designer generated code

        #endregion Windows generated code
    }
}
