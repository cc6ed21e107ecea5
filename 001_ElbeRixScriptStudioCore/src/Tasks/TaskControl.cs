/*
 * Shows one script task as a draggable tile on a zoomable design surface and passes the user's
 * actions on to the surface and to the task's TaskCore. Setting TaskCore wires the core's events,
 * and its name and invalidate handlers call RefreshView: reset to unzoomed size, size from the
 * name, sockets and embedded control, rebuild the sockets, paint a nine-part background, then
 * scale by the zoom. Background bitmaps are static and loaded once, and SetActiveImage picks each
 * instance's set. Drags move the tile from the press point, report step deltas, store the unzoomed
 * location, and auto-scroll through a thread-pool timer marshalled to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Design;
using System.Windows.Forms;
using System.Threading;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    /// <summary>
    /// Subclasses can override OnInvokeCustomEditor and change the protected layout values (title
    /// alignment and offsets, extra width and height, socket spacing, embedded margins) that
    /// RefreshControlSize and ConfigureSocketControls read on every refresh.
    /// </summary>
    internal class TaskControl : UserControl
    {
        // Designer Control Declarations
        private ContextMenuStrip uxContextMenuStrip;
        private ToolStripMenuItem uxCutToolStripMenuItem;
        private ToolStripMenuItem uxCopyToolStripMenuItem;
        private ToolStripMenuItem uxPasteToolStripMenuItem;
        private ToolStripMenuItem uxDeleteToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem uxCreateFunctionFromSelectedToolStripMenuItem;
        /// <summary>
        /// Shows the task instance name. CommonConstructor data-binds its text to
        /// TaskCore.TaskInstanceName, and RefreshControlSize and EndEditName also write it
        /// directly. It is hidden while the inline name editor is open.
        /// </summary>
        protected Label uxName;
        /// <summary>
        /// Its interval is set to SystemInformation.DoubleClickTime, so a second click counts only
        /// if it comes before that time runs out. Its Tick resets ClickCount.
        /// </summary>
        private System.Windows.Forms.Timer uxDoubleClickTimer;
        /// <summary>
        /// Ticks every 333 milliseconds while the task is running. Each tick toggles IsFlashOn and
        /// redraws the background.
        /// </summary>
        private System.Windows.Forms.Timer uxFlashTimer;
        private ToolStripMenuItem chainSelectedTasksToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem unchainSelectedTasksToolStripMenuItem;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem rechainSelectedTasksToolStripMenuItem;
        private System.Windows.Forms.ToolTip uxToolTip;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem selectFromHereUpToolStripMenuItem;
        private ToolStripMenuItem selectFromHereDownToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem runFromHereToolStripMenuItem;

        /// <summary>
        /// Raised only when a plain left or right press selects a task that was not selected
        /// before. A press that toggles the task or adds it to the selection does not raise it.
        /// </summary>
        internal event EventHandler TaskSelectedIndividually;
        /// <summary>
        /// Raised by the Selected setter on every actual change, both when the task is selected and
        /// when it is deselected.
        /// </summary>
        internal event EventHandler TaskSelected;
        /// <summary>
        /// Raised on each mouse-move step of a drag. It carries the offset from the location at the
        /// previous step, not from the drag start.
        /// </summary>
        internal event TaskMovedEventHandler SelectedTaskMoved;
        /// <summary>
        /// Re-raises ConnectionCreated from every input and output socket control built in
        /// ConfigureSocketControls, with the socket control as sender.
        /// </summary>
        internal event ConnectionCreatedEventHandler ConnectionCreated;
        /// <summary>
        /// This event and the three after it are raised from the context menu with this control as
        /// sender. The subscriber decides what each request covers.
        /// </summary>
        internal event EventHandler CreateUserDefinedFunctionRequested;
        internal event EventHandler SelectFromHereUpRequested;
        internal event EventHandler SelectFromHereDownRequested;
        internal event EventHandler RunFromHereRequested;
        /// <summary>
        /// Forwarded from the TaskCore under EventSubscriptionSyncObject. Its boolean result goes
        /// back to the core, and false is returned when nobody subscribes.
        /// </summary>
        internal event VariableEventHandler CreateVariableRequested;
        /// <summary>
        /// Raised from the auto-scroll timer's UI-thread step. It carries the negated distance by
        /// which the cursor lies outside the visible surface.
        /// </summary>
        internal event AutoScrollViewPortEventHandler AutoScrollViewPortRequested;

        /// <summary>
        /// Guards subscription changes on the current TaskCore against that core's event handlers.
        /// The setter and every TaskCore_* handler lock it. Monitor is re-entrant, so a handler
        /// that clears TaskCore on the same thread while holding the lock does not block itself.
        /// </summary>
        private object _eventSubscriptionSyncObject = new object();
        /// <summary>
        /// Assigning moves the five event subscriptions from the old core to the new one and points
        /// the new core's Control at this control. Assigning null only unsubscribes and leaves no
        /// core attached.
        /// </summary>
        internal TaskCore TaskCore
        {
            get { return _taskCore; }
            set
            {
                try
                {
                    // Wait so long as necessary on acquiring a lock.  It may not be possible to acquire this lock if the 
                    // TaskCore caused a DoEvents() to occur while it holds a MonitorLock within its InvokeCopyMethod() on another
                    // thread while we're trying to create it here.  In that case we have to continue looping until the other thread 
                    // can finish with the task or we won't be allowed to create it.
                    bool lockTaken = false;
                    // Pumps pending window messages between 20-millisecond attempts, so work that
                    // the holder of the lock is waiting on can run on this thread and let the
                    // holder release it. The loop has no timeout and keeps trying until the lock
                    // is free.
                    while (!lockTaken)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        lockTaken = Monitor.TryEnter(EventSubscriptionSyncObject, 20);
                    }
                    // The old core is detached first, so it stops calling into this control.
                    // Otherwise a replaced core could still redraw or delete this control.
                    if (_taskCore != null)
                    {
                        _taskCore.TaskInstanceNameOrIDChanged -= TaskCore_InstanceNameChanged;
                        _taskCore.Deleting -= TaskCore_Deleting;
                        _taskCore.CreateVariableRequested -= TaskCore_CreateVariableRequested;
                        _taskCore.RunResultChanged -= TaskCore_RunResultChanged;
                        _taskCore.InvalidateRequested -= TaskCore_InvalidateRequested;
                    }
                    _taskCore = value;
                    if (_taskCore != null)
                    {
                        // Gives the core a reference to the control that now shows it.
                        _taskCore.Control = this;
                        _taskCore.TaskInstanceNameOrIDChanged += TaskCore_InstanceNameChanged;
                        _taskCore.Deleting += TaskCore_Deleting;
                        _taskCore.CreateVariableRequested += TaskCore_CreateVariableRequested;
                        _taskCore.RunResultChanged += TaskCore_RunResultChanged;
                        _taskCore.InvalidateRequested += TaskCore_InvalidateRequested;
                    }
                }
                finally
                {
                    Monitor.Exit(EventSubscriptionSyncObject);
                }
            }
        }
        private TaskCore _taskCore;

        private object EventSubscriptionSyncObject
        {
            get { return _eventSubscriptionSyncObject; }
        }

        // ***********************************************************************************************************
        //  Members that activate and control the embedded control.
        //  
        private Control EmbeddedControl
        {
            // Finds the child that implements IEmbeddedControl by scanning all children every time
            // it is read. If several match, the last one is returned, and null means the task has
            // none. RefreshControlSize reads it once into a local.
            get
            {
                Control embeddedControl = null;
                foreach (Control control in this.Controls)
                {
                    if (control is IEmbeddedControl)
                    {
                        embeddedControl = control;
                    }
                }
                return embeddedControl;
            }
            // Accepts only a Control that also implements IEmbeddedControl. The setter hands the
            // control the task implementation, places it at the left and top margins and routes
            // its mouse events to this tile's drag handlers. The margins must already be set, and
            // CommonConstructor sets them before it assigns the control.
            set
            {
                IEmbeddedControl userControl = value as IEmbeddedControl;
                if (userControl == null)
                {
                    // The message names the core type, the offered control type and the interface
                    // it lacks.
                    throw new InvalidOperationException(String.Format("The '{0}' task type has the EmbeddedControlAttribute assigned to it, pointing to the '{1}' type as its embedded control, but its embedded control type does not implement the '{2}' interface.", this.TaskCore.GetType(), value.GetType(), typeof(IEmbeddedControl)));
                }
                // SetTask runs before the control is added to Controls, so the control is bound to
                // its task before it joins this tile.
                userControl.SetTask(TaskCore.TaskImplementation);
                Control userControlAsControl = value;
                userControlAsControl.Left = EmbeddedControlLeftMargin;
                userControlAsControl.Top = EmbeddedControlTopMargin;
                this.Controls.Add(userControlAsControl);
                userControlAsControl.MouseDown += TaskControl_MouseDown;
                userControlAsControl.MouseMove += TaskControl_MouseMove;
                userControlAsControl.MouseUp += TaskControl_MouseUp;

                // Add the event handlers to all controls in the TaskControl designer class too so that it will handle 
                // mouse events from its main area as well.
                foreach (Control ctl in userControlAsControl.Controls)
                {
                    // Only direct Label and UserControl children are wired, one level deep. Other
                    // child types keep their own mouse handling, and grandchildren are not
                    // reached.
                    if (ctl is Label ||
                        ctl is UserControl)
                    {
                        ctl.MouseDown += TaskControl_MouseDown;
                        ctl.MouseMove += TaskControl_MouseMove;
                        ctl.MouseUp += TaskControl_MouseUp;
                    }
                }
                // Recorded when the control is inserted, so ResetControlToOriginalSizeAndLocation
                // can restore the unzoomed size before each rescale.
                EmbeddedControlOriginalSize = value.Size;
            }
        }

        public Size EmbeddedControlOriginalSize
        {
            get { return _embeddedControlOriginalSize; }
            set { _embeddedControlOriginalSize = value; }
        }

        private Size _embeddedControlOriginalSize;
        // End Members that activate and control the embedded control.
        //  
        // ***********************************************************************************************************

        /// <summary>
        /// The font that this control was originally rendered in which is the original preferred size for the font.
        /// </summary>
        public Font OriginalFont
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _originalFont; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _originalFont = value; }
        }
        private Font _originalFont;
        /// <summary>
        /// True only if input/output socket controls are configured already.
        /// </summary>
        private bool SocketControlsInitialized
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _socketControlsInitialized; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _socketControlsInitialized = value; }
        }
        /// <summary>
        /// Stays false until the first ConfigureSocketControls call. While it is false,
        /// ClearSocketControls removes every socket child and both socket rows are rebuilt
        /// unconditionally.
        /// </summary>
        private bool _socketControlsInitialized = false;
        /// <summary>
        /// Screen coordinates of the cursor at the left press. The auto-scroll step shifts this
        /// point by the overshoot, so the next move offset includes the scrolled distance.
        /// MouseMove treats (0,0) as "no press recorded yet".
        /// </summary>
        private Point CursorPositionOnBeginMove
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _cursorPositionOnBeginMove; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _cursorPositionOnBeginMove = value; }
        }
        private Point _cursorPositionOnBeginMove;
        /// <summary>
        /// Tile location at the press. Each move step sets Location to this value plus the cursor
        /// offset, so no error builds up across steps.
        /// </summary>
        internal Point ControlLocationOnBeginMove
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _controlLocationOnBeginMove; }
            [System.Diagnostics.DebuggerStepThrough]
            private set { _controlLocationOnBeginMove = value; }
        }
        private Point _controlLocationOnBeginMove;
        /// <summary>
        /// Location after the previous move step. MouseMove uses it to compute the per-step delta
        /// for SelectedTaskMoved.
        /// </summary>
        private Point ControlLocationBeforeMove
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _controlLocationBeforeMove; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _controlLocationBeforeMove = value; }
        }
        private Point _controlLocationBeforeMove;
        /// <summary>
        /// True from the moment the cursor crosses the drag threshold until the next mouse-up. The
        /// auto-scroll callback reads it from a thread-pool thread to decide whether to keep
        /// scrolling or stop the timer.
        /// </summary>
        private bool IsMoving
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _isMoving; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _isMoving = value; }
        }
        private bool _isMoving;
        /// <summary>
        /// Cleared on each left press and set once a drag starts.
        /// </summary>
        private bool MoveOccurredAfterMouseDown
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _moveOccurredAfterMouseDown; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _moveOccurredAfterMouseDown = value; }
        }
        private bool _moveOccurredAfterMouseDown;
        private bool ControlKeyWasDownOnMouseDown
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _controlKeyWasDownOnMouseDown; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _controlKeyWasDownOnMouseDown = value; }
        }
        private bool _controlKeyWasDownOnMouseDown;

        /// <summary>
        /// True if this task is selected among other tasks on the design surface.
        /// </summary>
        internal bool Selected
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _selected; }
            // Only a real change does any work. It commits any open name edit, redraws the
            // background (SetActiveImage reads Selected) and raises TaskSelected. Setting the same
            // value again does nothing.
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    EndEditName(true);
                    // Update the visual appearance according to the change of the Selected property of the ScriptStudio task.
                    UpdateBackgroundImage(this);
                    if (TaskSelected != null)
                    {
                        TaskSelected(this, new EventArgs());
                    }
                }
            }
        }
        private bool _selected;

        /// <summary>
        /// Null while the control has no parent or its parent is not a ContainedDesignSurface.
        /// </summary>
        private ContainedDesignSurface ContainedDesignSurface
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Parent as ContainedDesignSurface; }
        }

        /// <summary>
        /// Current zoom factor of the containing design surface.
        /// </summary>
        internal float ZoomFactor
        {
            // Falls back to 1.0 when the control is not on a surface, so RefreshView on an
            // unparented control lays it out unzoomed.
            get
            {
                float zoomFactor = 1.0f;
                if (ContainedDesignSurface != null)
                {
                    zoomFactor = ContainedDesignSurface.ZoomFactor;
                }
                return zoomFactor;
            }
        }

        /// <summary>
        /// Builds a new list on every read, in the order of the Controls collection.
        /// ConfigureSocketControls uses the same order to place sockets from left to right.
        /// </summary>
        internal List<InputSocketControl> InputControls
        {
            get
            {
                List<InputSocketControl> inputControls = new List<InputSocketControl>();
                foreach (Control ctl in this.Controls)
                {
                    InputSocketControl input = ctl as InputSocketControl;
                    if (input != null)
                    {
                        inputControls.Add(input);
                    }
                }
                return inputControls;
            }
        }
        /// <summary>
        /// Builds a new list on every read, in Controls order. That order is the left-to-right
        /// order of the bottom socket row.
        /// </summary>
        internal List<OutputSocketControl> OutputControls
        {
            get
            {
                List<OutputSocketControl> outputControls = new List<OutputSocketControl>();
                foreach (Control ctl in this.Controls)
                {
                    OutputSocketControl output = ctl as OutputSocketControl;
                    if (output != null)
                    {
                        outputControls.Add(output);
                    }
                }
                return outputControls;
            }
        }

        private TextBox NameEditingTextBox
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _nameEditingTextBox; }
            // Any assignment, including null, first removes the previous text box from Controls
            // and disposes it.
            set
            {
                if (_nameEditingTextBox != null)
                {
                    Controls.Remove(_nameEditingTextBox);
                    _nameEditingTextBox.Dispose();
                }
                _nameEditingTextBox = value;
            }
        }
        private TextBox _nameEditingTextBox;
        /// <summary>
        /// Size computed by RefreshControlSize before zoom scaling. UpdateBackgroundImage draws the
        /// background bitmap at this size, and the designer's Stretch layout then stretches it to
        /// the zoomed size.
        /// </summary>
        private int WidthUnscaled
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _widthUnscaled; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _widthUnscaled = value; }
        }
        private int _widthUnscaled;
        private int HeightUnscaled
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _heightUnscaled; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _heightUnscaled = value; }
        }
        private int _heightUnscaled;
        /// <summary>
        /// Left clicks without a drag since the double-click timer last expired. MouseUp and the
        /// timer tick both change it while holding the Monitor lock on this control.
        /// </summary>
        private int ClickCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _clickCount; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _clickCount = value; }
        }
        private int _clickCount;
        /// <summary>
        /// If this TaskControl is flashing and currently flashing then true if currently flashing one way (below setting), false if the other.
        /// </summary>
        internal bool IsFlashOn
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _isFlashOn; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _isFlashOn = value; }
        }
        /// <summary>
        /// Flips on each flash tick. SetActiveImage shows the running images only while it is true,
        /// so a running task alternates between the running images and its normal or selected
        /// images.
        /// </summary>
        private bool _isFlashOn = false;
        /// <summary>
        /// One lock shared by every TaskControl and held by RefreshView, UpdateBackgroundImage and
        /// Dispose. Background rebuilds and disposal therefore run one at a time across all
        /// instances.
        /// </summary>
        internal static object BackgroundImageSyncObject
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _backgroundImageSyncObject; }
        }
        /// <summary>
        /// A System.Threading timer, so its callback runs on a thread-pool thread. The timer object
        /// is also the lock that MouseMove and the callback share.
        /// </summary>
        private System.Threading.Timer AutoScrollViewPortTimer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _autoScrollViewPortTimer; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _autoScrollViewPortTimer = value; }
        }
        private System.Threading.Timer _autoScrollViewPortTimer;
        /// <summary>
        /// Tracks whether the timer is ticking and is only read or written under the lock on the
        /// timer. MouseMove uses it to start the timer once per excursion rather than resetting its
        /// schedule on every move.
        /// </summary>
        private bool AutoScrollViewPortTimerEnabled
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _autoScrollViewPortTimerEnabled; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _autoScrollViewPortTimerEnabled = value; }
        }
        private bool _autoScrollViewPortTimerEnabled = false;
        /// <summary>
        /// When the location property of the TaskControl is set, the location of the TaskCore (corresponding to the 
        /// location of the TaskControl) needs to be updated.  The TaskCore.LocationUnzoomed needs its value set to 
        /// the current task location that the current task location is zoomed according to the current zoom factor.
        /// However, if the ZoomFactor changes from 1.0 to x, all controls need to get scaled up to factor x, and that 
        /// change triggers automatic recalculation of the TaskControl.Location property x times.  But that location 
        /// change is not zoomed out and caused by this control, but rather caused from the outside (presumably) to 
        /// scale the socket controls and other controls at it.  However, this location change in the TaskControl scaled 
        /// x-times if not corrected in any ways will be assigned into the TaskCore and used wrongly.  This property 
        /// should be set before changing the size of the TaskControl (zooming it) and changed back once the scaling is
        /// complete.  It allows the TaskControl to know to assign the new task locations unzoomed only when it is moved 
        /// otherwise (when the task control is zoomed) it results in a recursive set to the TaskCore.LocationUnzoomed.
        /// </summary>
        private bool SuppressTaskCoreLocationUnzoomedUpdate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _suppressTaskCoreLocationUnzoomedUpdate; }
            [System.Diagnostics.DebuggerStepThrough]
            set { _suppressTaskCoreLocationUnzoomedUpdate = value; }
        }
        /// <summary>
        /// Example: at zoom 1.5, resetting Location to the unzoomed (100, 60) would otherwise make
        /// TaskControl_Move store (66.7, 40) as the new unzoomed location. The flag blocks that
        /// until scaling has restored (150, 90).
        /// </summary>
        private bool _suppressTaskCoreLocationUnzoomedUpdate;

        public TaskControl()
        {
            InitializeComponent();
            CommonConstructor();
        }

        /// <summary>
        /// This constructor attaches the given TaskCore before running the common setup.
        /// </summary>
        public TaskControl(TaskCore task)
        {
            InitializeComponent();
            // The core is assigned before CommonConstructor runs, because that method binds the
            // name label to it and reads attributes from its task implementation.
            this.TaskCore = task;
            CommonConstructor();
        }

        private void CommonConstructor()
        {
            // The nine-part bitmaps for all six states live in static fields. Only the first
            // TaskControl constructed loads them, and later instances reuse the same Bitmap
            // objects.
            if (!ImagesInitialized)
            {
                // If the TaskControl has not yet been initialized even once, then load all images for it.
                BackgroundImageTopLeft = Properties.Resources.TopLeftNormal;
                BackgroundImageTopCenter = Properties.Resources.TopCenterNormal;
                BackgroundImageTopRight = Properties.Resources.TopRightNormal;
                BackgroundImageMiddleLeft = Properties.Resources.MiddleLeftNormal;
                BackgroundImageMiddleCenter = Properties.Resources.MiddleCenterNormal;
                BackgroundImageMiddleRight = Properties.Resources.MiddleRightNormal;
                BackgroundImageBottomLeft = Properties.Resources.BottomLeftNormal;
                BackgroundImageBottomCenter = Properties.Resources.BottomCenterNormal;
                BackgroundImageBottomRight = Properties.Resources.BottomRightNormal;

                BackgroundImageTopLeftSelected = Properties.Resources.TopLeftSelected;
                BackgroundImageTopCenterSelected = Properties.Resources.TopCenterSelected;
                BackgroundImageTopRightSelected = Properties.Resources.TopRightSelected;
                BackgroundImageMiddleLeftSelected = Properties.Resources.MiddleLeftSelected;
                BackgroundImageMiddleCenterSelected = Properties.Resources.MiddleCenterSelected;
                BackgroundImageMiddleRightSelected = Properties.Resources.MiddleRightSelected;
                BackgroundImageBottomLeftSelected = Properties.Resources.BottomLeftSelected;
                BackgroundImageBottomCenterSelected = Properties.Resources.BottomCenterSelected;
                BackgroundImageBottomRightSelected = Properties.Resources.BottomRightSelected;

                BackgroundImageTopLeftRunning = Properties.Resources.TopLeftRunning;
                BackgroundImageTopCenterRunning = Properties.Resources.TopCenterRunning;
                BackgroundImageTopRightRunning = Properties.Resources.TopRightRunning;
                BackgroundImageMiddleLeftRunning = Properties.Resources.MiddleLeftRunning;
                BackgroundImageMiddleCenterRunning = Properties.Resources.MiddleCenterRunning;
                BackgroundImageMiddleRightRunning = Properties.Resources.MiddleRightRunning;
                BackgroundImageBottomLeftRunning = Properties.Resources.BottomLeftRunning;
                BackgroundImageBottomCenterRunning = Properties.Resources.BottomCenterRunning;
                BackgroundImageBottomRightRunning = Properties.Resources.BottomRightRunning;

                BackgroundImageTopLeftSucceededTrue = Properties.Resources.TopLeftSucceededTrue;
                BackgroundImageTopCenterSucceededTrue = Properties.Resources.TopCenterSucceededTrue;
                BackgroundImageTopRightSucceededTrue = Properties.Resources.TopRightSucceededTrue;
                BackgroundImageMiddleLeftSucceededTrue = Properties.Resources.MiddleLeftSucceededTrue;
                BackgroundImageMiddleCenterSucceededTrue = Properties.Resources.MiddleCenterSucceededTrue;
                BackgroundImageMiddleRightSucceededTrue = Properties.Resources.MiddleRightSucceededTrue;
                BackgroundImageBottomLeftSucceededTrue = Properties.Resources.BottomLeftSucceededTrue;
                BackgroundImageBottomCenterSucceededTrue = Properties.Resources.BottomCenterSucceededTrue;
                BackgroundImageBottomRightSucceededTrue = Properties.Resources.BottomRightSucceededTrue;

                BackgroundImageTopLeftSucceededFalse = Properties.Resources.TopLeftSucceededFalse;
                BackgroundImageTopCenterSucceededFalse = Properties.Resources.TopCenterSucceededFalse;
                BackgroundImageTopRightSucceededFalse = Properties.Resources.TopRightSucceededFalse;
                BackgroundImageMiddleLeftSucceededFalse = Properties.Resources.MiddleLeftSucceededFalse;
                BackgroundImageMiddleCenterSucceededFalse = Properties.Resources.MiddleCenterSucceededFalse;
                BackgroundImageMiddleRightSucceededFalse = Properties.Resources.MiddleRightSucceededFalse;
                BackgroundImageBottomLeftSucceededFalse = Properties.Resources.BottomLeftSucceededFalse;
                BackgroundImageBottomCenterSucceededFalse = Properties.Resources.BottomCenterSucceededFalse;
                BackgroundImageBottomRightSucceededFalse = Properties.Resources.BottomRightSucceededFalse;

                BackgroundImageTopLeftFailed = Properties.Resources.TopLeftFailed;
                BackgroundImageTopCenterFailed = Properties.Resources.TopCenterFailed;
                BackgroundImageTopRightFailed = Properties.Resources.TopRightFailed;
                BackgroundImageMiddleLeftFailed = Properties.Resources.MiddleLeftFailed;
                BackgroundImageMiddleCenterFailed = Properties.Resources.MiddleCenterFailed;
                BackgroundImageMiddleRightFailed = Properties.Resources.MiddleRightFailed;
                BackgroundImageBottomLeftFailed = Properties.Resources.BottomLeftFailed;
                BackgroundImageBottomCenterFailed = Properties.Resources.BottomCenterFailed;
                BackgroundImageBottomRightFailed = Properties.Resources.BottomRightFailed;

                BackgroundImageTopLeftInactive = Properties.Resources.TopLeftInactive;
                BackgroundImageTopCenterInactive = Properties.Resources.TopCenterInactive;
                BackgroundImageTopRightInactive = Properties.Resources.TopRightInactive;
                BackgroundImageMiddleLeftInactive = Properties.Resources.MiddleLeftInactive;
                BackgroundImageMiddleCenterInactive = Properties.Resources.MiddleCenterInactive;
                BackgroundImageMiddleRightInactive = Properties.Resources.MiddleRightInactive;
                BackgroundImageBottomLeftInactive = Properties.Resources.BottomLeftInactive;
                BackgroundImageBottomCenterInactive = Properties.Resources.BottomCenterInactive;
                BackgroundImageBottomRightInactive = Properties.Resources.BottomRightInactive;

                ImagesInitialized = true;
            }

            // At design time none of the following runs: no margins, name binding, embedded
            // control, double-click interval or auto-scroll timer is set up.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // The embedded control starts 20 pixels below the top edge strip and sits between
                // the left and right edge strips. For example, with a 25-pixel-high top centre
                // image the top margin is 45.
                EmbeddedControlTopMargin = BackgroundImageTopCenter.Height + 20;
                EmbeddedControlBottomMargin = BackgroundImageBottomCenter.Height;
                EmbeddedControlLeftMargin = BackgroundImageMiddleLeft.Width;
                EmbeddedControlRightMargin = BackgroundImageMiddleRight.Width;
                // Keeps the label text tied to the core's TaskInstanceName property through
                // WinForms data binding.
                uxName.DataBindings.Add("Text", this.TaskCore, "TaskInstanceName");
                // Until RefreshControlSize computes real values, the unscaled size is the designer
                // size.
                WidthUnscaled = this.Width;
                HeightUnscaled = this.Height;
                // Taken from the label, which inherits this control's designer font of 8.25-point
                // Arial. ResetControlToOriginalSizeAndLocation and ScaleToZoomFactor rebuild the
                // font from it.
                OriginalFont = uxName.Font;

                // If the task has an embedded control then automatically add it to this TaskControl.
                foreach (Attribute attrib in this.TaskCore.TaskImplementation.GetType().GetCustomAttributes(true))
                {
                    // Compares the attribute type exactly, so an attribute class derived from
                    // EmbeddedControlAttribute is not matched. Each matching attribute creates and
                    // adds one control, but the EmbeddedControl getter reports only the last one.
                    if (attrib.GetType() == typeof(EmbeddedControlAttribute))
                    {
                        Type taskType = this.TaskCore.GetType();
                        EmbeddedControlAttribute embeddedControlAttribute = attrib as EmbeddedControlAttribute;
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // named type and throws if it has none.
                        Object userControlAsObject = Activator.CreateInstance(embeddedControlAttribute.UserControlType);
                        Control userControl = userControlAsObject as Control;
                        if (userControl == null)
                        {
                            throw new InvalidOperationException(String.Format("The '{0}' task type has the EmbeddedControlAttribute assigned to it, pointing to the '{1}' type as its embedded control, but its embedded control type is not derived from Control.", taskType, userControlAsObject.GetType()));
                        }
                        // Goes through the property setter, which checks for IEmbeddedControl,
                        // positions the control and wires its mouse events.
                        EmbeddedControl = userControl;
                    }
                }

                // Setup the double-click timer to wait just long enough.  We use a timer because double clicks don't 
                // generate a mouse double click event since a double click may just be two single clicks in terms of 
                // dragging and dropping a control.
                uxDoubleClickTimer.Interval = SystemInformation.DoubleClickTime;
                // Created stopped, with both due time and period infinite, and with this control
                // as state, because the static callback needs an instance. MouseMove starts it
                // once a drag leaves the visible surface.
                AutoScrollViewPortTimer = new System.Threading.Timer(uxAutoScrollViewPortTimer_Tick, this, Timeout.Infinite, Timeout.Infinite);
            }
        }

        #region Control event handlers

        /// <summary>
        /// Shared by this control, the name label, the embedded control and its direct children, so
        /// sender may be any of them. Left presses record the drag start and apply the selection
        /// rules, right presses only select, and middle presses start panning. Every press then
        /// prepares the surface for a task move and commits any open name edit.
        /// </summary>
        protected void TaskControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                CursorPositionOnBeginMove = Cursor.Position;
                ControlLocationOnBeginMove = this.Location;
                // GetKeyState sets the high bit (0x8000) while the key is down, so space is true
                // only if Space is held at the moment of the press.
                short ret = User32.GetKeyState((int)Keys.Space);
                bool space = ((ret & 0x8000) != 0);

                // Capture is taken only for presses on the tile itself. Presses on child controls
                // leave capture to the child, whose move and up events are wired to these same
                // handlers.
                if (sender == this)
                {
                    this.Capture = true;
                }
                ControlLocationBeforeMove = this.Location;
                MoveOccurredAfterMouseDown = false;

                // The modifier tests are exact comparisons. Control alone toggles this task. Space
                // alone selects from here down, and Space with Shift selects from here up. Shift
                // alone adds this task. A plain press on an unselected task selects it and raises
                // TaskSelectedIndividually. A plain press on a task that is already selected
                // changes nothing, so a multi-task selection stays intact when a drag starts.
                // Ctrl+Shift matches no modifier branch and falls through to the plain-press
                // branch.
                if (Control.ModifierKeys == Keys.Control)
                {
                    Selected = !Selected;
                    ControlKeyWasDownOnMouseDown = true;
                }
                else if (space && ModifierKeys == Keys.None)
                {
                    ContainedDesignSurface.SelectFromTaskDown(this);
                }
                else if (space && ModifierKeys == Keys.Shift)
                {
                    ContainedDesignSurface.SelectFromTaskUp(this);
                }
                else if (Control.ModifierKeys == Keys.Shift)
                {
                    Selected = true;
                }
                else if (!Selected)
                {
                    Selected = true;
                    if (TaskSelectedIndividually != null)
                    {
                        TaskSelectedIndividually(this, new EventArgs());
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right presses test single bits, so any combination that includes Control or
                // Shift just adds this task without raising TaskSelectedIndividually. A right
                // press never deselects, so the context menu always opens on a selection that
                // contains this task.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    Selected = true;
                }
                else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    Selected = true;
                }
                else if (!Selected)
                {
                    Selected = true;
                    if (TaskSelectedIndividually != null)
                    {
                        TaskSelectedIndividually(this, new EventArgs());
                    }
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                ContainedDesignSurface.InitiatePan();
            }
            // Runs for every button and only after the selection logic above has finished.
            ContainedDesignSurface.InitializeBeginTaskMove();
            // Commits, rather than discards, an open name edit whenever the tile is pressed.
            EndEditName(true);
        }
        protected void TaskControl_MouseClick(object sender, MouseEventArgs e)
        {
            bool moveOccurredAfterMouseDown = MoveOccurredAfterMouseDown;
        }
        /// <summary>
        /// Handles the mouse move for any control within the system when form is capturing any mouse moves.
        /// </summary>
        /// <param name="sender">The control raising this event.</param>
        /// <param name="e">The EventArgs associated with this event.</param>
        protected void TaskControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The (0,0) check skips positions that were never recorded. The drag starts only
                // when the cursor leaves a box of twice the system drag size centred on the press
                // point. For example, with a press at (500,300) and a 4x4 drag size the box spans
                // x 496..503 and y 296..303, so reaching (504,300) starts the drag.
                if (!IsMoving && CursorPositionOnBeginMove != new Point(0, 0))
                {
                    Point min = CursorPositionOnBeginMove - SystemInformation.DragSize;
                    Rectangle dragCheckRectangle = new Rectangle(min.X, min.Y, SystemInformation.DragSize.Width * 2, SystemInformation.DragSize.Height * 2);
                    if (!dragCheckRectangle.Contains(Cursor.Position))
                    {
                        // We're going to move all selected tasks -> if more than 1 task is selected we have to start a new undo chain.
                        IsMoving = true;
                        MoveOccurredAfterMouseDown = true;
                        // With several tasks selected, the whole move is recorded as one undo
                        // chain. MouseUp ends the chain under the same count test.
                        if (ContainedDesignSurface.SelectedControls.Count > 1)
                        {
                            TaskCore.ParentSnippet.Program.BeginUndoChain("Move Multiple Tasks");
                        }
                    }
                }
                if (IsMoving)
                {
                    // Offsets are measured from the press point, not from the last step, so the
                    // tile follows the cursor exactly even when move events are coalesced.
                    Point moveOffset = new Point();
                    moveOffset.X = Cursor.Position.X - CursorPositionOnBeginMove.X;
                    moveOffset.Y = Cursor.Position.Y - CursorPositionOnBeginMove.Y;
                    // Shift alone or Control alone locks the drag to the dominant axis. For
                    // example, an offset of (30,-10) becomes (30,0), and equal magnitudes such as
                    // (10,-10) give (0,0), leaving the tile at its start.
                    if (ModifierKeys == Keys.Shift || ModifierKeys == Keys.Control)
                    {   
                        int xAbs = Math.Abs(moveOffset.X);
                        int yAbs = Math.Abs(moveOffset.Y);
                        moveOffset.X = (xAbs > yAbs) ? moveOffset.X : 0;
                        moveOffset.Y = (yAbs > xAbs) ? moveOffset.Y : 0;
                    }
                    Point position = new Point();
                    position.X = moveOffset.X + ControlLocationOnBeginMove.X;
                    position.Y = moveOffset.Y + ControlLocationOnBeginMove.Y;
                    this.Location = position;
                    // The delta is taken after Location is set and is measured from the previous
                    // step's location. For example, a step from (100,50) to (112,50) reports
                    // (12,0).
                    if (SelectedTaskMoved != null)
                    {
                        Point moveOffsetFromLastLocation = new Point();
                        moveOffsetFromLastLocation.X = this.Location.X - ControlLocationBeforeMove.X;
                        moveOffsetFromLastLocation.Y = this.Location.Y - ControlLocationBeforeMove.Y;
                        TaskMovedEventArgs e2 = new TaskMovedEventArgs(moveOffsetFromLastLocation);
                        SelectedTaskMoved(this, e2);
                    }
                    // Set the new value for the last location.
                    ControlLocationBeforeMove = this.Location;
                    // The bound is the outer DesignSurface's client area, converted to screen
                    // coordinates to match Cursor.Position.
                    DesignSurface parentDesignSurface = ContainedDesignSurface.Parent as DesignSurface;
                    Rectangle rect = parentDesignSurface.RectangleToScreen(parentDesignSurface.ClientRectangle);
                    // Check if the cursor is still within the visible design surface.
                    // If not, start the timer that auto scrolls the view port.
                    if (!rect.Contains(Cursor.Position))
                    {
                        // Locking the timer pairs with the tick handler's re-check, so a
                        // concurrent stop cannot undo a start made by a drag that leaves the
                        // surface. Change(200,200) fires first after 200 ms and then every 200 ms
                        // until it is stopped.
                        lock (AutoScrollViewPortTimer)
                        {
                            if (!AutoScrollViewPortTimerEnabled)
                            {
                                AutoScrollViewPortTimerEnabled = true;
                                AutoScrollViewPortTimer.Change(200, 200);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles the mouse up for any control within the system.
        /// </summary>
        /// <param name="sender">The control raising this event.</param>
        /// <param name="e">The EventArgs associated with this event.</param>
        protected void TaskControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Releases capture for any button. A finished drag records one undo entry, and a left
            // release without a drag is counted as a click instead.
            this.Capture = false;
            bool wasMoving = IsMoving;
            if (IsMoving == true)
            {
                // RecordTaskMoveUndo runs before the chain ends, so with several tasks selected
                // its entries fall inside the chain.
                ContainedDesignSurface.RecordTaskMoveUndo();
                // If we started an undo chain earlier allowing us to record the move of multiple selected tasks then end the undo chain now.
                if (ContainedDesignSurface.SelectedControls.Count > 1)
                {
                    TaskCore.ParentSnippet.Program.EndUndoChain("Move Multiple Tasks");
                }
            }
            IsMoving = false;
            if (e.Button == MouseButtons.Left && !wasMoving)
            {
                try
                {
                    // Shares the lock on this control with uxDoubleClickTimer_Tick for reading and
                    // writing ClickCount.
                    Monitor.Enter(this);
                    ClickCount++;
                    // The first click restarts the timer. A second click before the timer ticks
                    // resets the count and calls OnInvokeCustomEditor. Releases that end a drag
                    // are not counted at all.
                    if (ClickCount == 1)
                    {
                        uxDoubleClickTimer.Stop();
                        uxDoubleClickTimer.Start();
                    }
                    else if (ClickCount == 2)
                    {
                        uxDoubleClickTimer.Stop();
                        ClickCount = 0;
                        OnInvokeCustomEditor();
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        private void TaskControl_Move(object sender, EventArgs e)
        {
            // By checking for null, refrain from calling the ZoomFactor property if this (the TaskControl) does not have a parent 
            // yet.  Do not call ZoomFactor if control is not on a design surface and therefore it cannot tell us the exact zoom 
            // factor it is shown with.
            ContainedDesignSurface containedDesignSurface = Parent as ContainedDesignSurface;
            if (containedDesignSurface != null && !SuppressTaskCoreLocationUnzoomedUpdate)
            {
                // Divides by the zoom to store the unzoomed position. For example, Location
                // (150,90) at zoom 1.5 stores (100,60). Float division keeps fractions that the
                // integer Location cannot hold.
                PointF locationUnzoomed = new PointF(this.Location.X / containedDesignSurface.ZoomFactor, this.Location.Y / containedDesignSurface.ZoomFactor);
                TaskCore.LocationUnzoomed = locationUnzoomed;
            }
        }

        /// <summary>
        /// Holding the subscription lock makes a concurrent TaskCore swap finish before the null
        /// check, so a core that was just detached does not refresh this control.
        /// </summary>
        private void TaskCore_InstanceNameChanged(object sender, EventArgs e)
        {
            lock (EventSubscriptionSyncObject)
            {
                // If this TaskControl is no longer connected to a TaskCore then we don't need to refresh it.
                // Also, the TaskCore that initiated this event may have already been removed from this TaskControl by the time we handle the event.
                if (TaskCore != null)
                {
                    RefreshView();
                }
            }
        }
        /// <summary>
        /// If the control has a parent, clearing Parent fires ParentChanged, which already sets
        /// TaskCore to null. In that case the next line finds no core and only re-enters the lock.
        /// Without a parent, the next line does the detaching.
        /// </summary>
        private void TaskCore_Deleting(object sender, EventArgs e)
        {
            lock (EventSubscriptionSyncObject)
            {
                this.Parent = null;     // Let the parent know that this TaskControl is no longer needed.  Another TaskControl may be created later to replace it.
                this.TaskCore = null;   // Disconnect this TaskControl control from its TaskCore
            }
        }
        /// <summary>
        /// Stops any flash first, so each new result starts from a steady background. Only Running
        /// restarts flashing, and every other known result just redraws. An unknown RunResult
        /// throws.
        /// </summary>
        private void TaskCore_RunResultChanged(object sender, EventArgs e)
        {
            lock (EventSubscriptionSyncObject)
            {
                // If this TaskControl is no longer connected to a taskCore then we don't need to refresh it.
                // Also, the TaskCore that initiated this event may have already been removed from this TaskControl by the time we handle the event.
                if (TaskCore != null)
                {
                    uxFlashTimer.Stop();
                    // SetToolTip marshals itself through Invoke, so it can run here before the
                    // state switch.
                    SetToolTip();
                    switch (this.TaskCore.RunResult)
                    {
                        case RunResult.Running:
                            // Invoke runs StartFlash on the thread that owns this control and
                            // waits until it has finished.
                            this.Invoke(new ThreadStart(StartFlash));
                            break;
                        case RunResult.None:
                            break;
                        case RunResult.SucceededTrue:
                            break;
                        case RunResult.SucceededFalse:
                            break;
                        case RunResult.Disabled:
                            break;
                        case RunResult.Failed:
                            break;
                        default:
                            throw new NotImplementedException();
                    }
                    // Redraws after the switch so SetActiveImage sees the new result. For Running,
                    // StartFlash has already set IsFlashOn, so the first frame shows the running
                    // images.
                    UpdateBackgroundImage(this);
                }
            }
        }

        /// <summary>
        /// Uses the same guard as the name handler. The core's request leads to a full RefreshView
        /// with re-layout, not just a repaint.
        /// </summary>
        private void TaskCore_InvalidateRequested(object sender, EventArgs e)
        {
            lock (EventSubscriptionSyncObject)
            {
                // If this TaskControl is no longer connected to a TaskCore then we don't need to refresh it.
                // Also, the TaskCore that initiated this event may have already been removed from this TaskControl by the time we handle the event.
                if (TaskCore != null)
                {
                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Returns the subscriber's answer, or false when nobody subscribes to
        /// CreateVariableRequested. The original sender is passed through unchanged.
        /// </summary>
        private bool TaskCore_CreateVariableRequested(object sender, VariableEventArgs e)
        {
            bool created = false;
            lock (EventSubscriptionSyncObject)
            {
                if (CreateVariableRequested != null)
                {
                    created = CreateVariableRequested(sender, e);
                }
            }
            return created;
        }

        /// <summary>
        /// Restarts flashing whenever a running task becomes visible. RefreshView's Hide and Show
        /// pair also passes through here, so after each refresh a running task flashes again with
        /// IsFlashOn true.
        /// </summary>
        private void TaskControl_VisibleChanged(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime &&
                !this.DesignMode && !this.Disposing &&
                // Mono raises VisibleChanged after ParentChanged when a deleted task's control
                // leaves the surface, so TaskCore may already be null here.
                this.Visible == true && this.TaskCore != null && this.TaskCore.RunResult == RunResult.Running)
            {
                // Start the flash routine again
                this.Invoke(new ThreadStart(StartFlash));
            }
        }
        /// <summary>
        /// Any removal from a parent detaches the core and its subscriptions. Moving the control to
        /// another parent keeps its core.
        /// </summary>
        private void TaskControl_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent == null)
            {
                // The TaskControl has had all receivers of its events removed.  Disconnect it from its TaskCore too.
                TaskCore = null;
            }
        }
        /// <summary>
        /// Turns the flash phase on before starting the timer, so the first redraw shows the
        /// running images and the first tick, 333 ms later, switches back.
        /// </summary>
        private void StartFlash()
        {
            IsFlashOn = true;
            // Kick-start the flash loop.  (You must give the other thread a chance to setup the BackgroundImage before
            // continuing on with the flashing cycle, thus this two-step process.)
            uxFlashTimer.Start();
        }
        /// <summary>
        /// The first layout and tooltip are built when the control loads, so RefreshView can use
        /// the surface's zoom if the control is already on one.
        /// </summary>
        private void TaskControl_Load(object sender, EventArgs e)
        {
            RefreshView();
            SetToolTip();
        }

        /// <summary>
        /// Uses the label's own DoubleClick event, which is separate from the timer-based double
        /// click on the tile.
        /// </summary>
        private void uxName_DoubleClick(object sender, EventArgs e)
        {
            BeginEditName();
        }

        /// <summary>
        /// Enter commits the edit and Escape discards it, while other keys reach the text box as
        /// usual. Losing focus does not end editing; the next press on the tile or a selection
        /// change commits it.
        /// </summary>
        private void NameEditingTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)Keys.Enter:
                    EndEditName(true);
                    break;
                case (char)Keys.Escape:
                    EndEditName(false);
                    break;
            }
        }

        /// <summary>
        /// Cut, copy, paste and delete act on the surface's whole selection, not only this tile.
        /// The right press that opened the menu has already added this tile to the selection.
        /// </summary>
        private void uxCutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContainedDesignSurface.Cut();
        }

        private void uxCopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContainedDesignSurface.Copy();
        }

        private void uxPasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContainedDesignSurface.Paste();
        }

        private void uxDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContainedDesignSurface.Delete();
        }
        /// <summary>
        /// Re-raises the event with the socket control as sender, so subscribers see which socket
        /// created the connection.
        /// </summary>
        private void SocketControl_ConnectionCreated(object sender, ConnectionCreatedEventArgs e)
        {
            if (ConnectionCreated != null)
            {
                ConnectionCreated(sender, e);
            }
        }

        private void uxCreateFunctionFromSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CreateUserDefinedFunctionRequested != null)
            {
                CreateUserDefinedFunctionRequested(this, new EventArgs());
            }
        }

        /// <summary>
        /// When the timer expires without a second click, the count is cleared, so the next click
        /// starts a new pair.
        /// </summary>
        private void uxDoubleClickTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Monitor.Enter(this);
                uxDoubleClickTimer.Stop();
                ClickCount = 0;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Each 333 ms tick flips the phase and rebuilds the background bitmap through
        /// SetActiveImage.
        /// </summary>
        private void uxFlashTimer_Tick(object sender, EventArgs e)
        {
            IsFlashOn = !IsFlashOn;
            UpdateBackgroundImage(this);
        }

        /// <summary>
        /// Unlike the cut, copy and paste handlers, the chain commands check the parent and do
        /// nothing when the control is not on a surface.
        /// </summary>
        private void chainSelectedTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContainedDesignSurface designSurface = Parent as ContainedDesignSurface;
            if (designSurface != null)
            {
                designSurface.ChainSelectedTasks();
            }
        }

        private void rechainSelectedTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContainedDesignSurface designSurface = Parent as ContainedDesignSurface;
            if (designSurface != null)
            {
                designSurface.RechainSelectedTasks();
            }
        }

        private void unchainSelectedTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ContainedDesignSurface designSurface = Parent as ContainedDesignSurface;
            if (designSurface != null)
            {
                designSurface.UnchainSelectedTasks();
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread with this control as state and forwards the call to the
        /// instance handler.
        /// </summary>
        private static void uxAutoScrollViewPortTimer_Tick(Object state)
        {
            TaskControl taskControl = state as TaskControl;
            taskControl.uxAutoScrollViewPortTimer_Tick(state, new EventArgs());
        }
        /// <summary>
        /// While a drag is active, Invoke blocks this pool thread until the UI thread has finished
        /// one scroll step. Once the drag is over, the timer stops itself.
        /// </summary>
        private void uxAutoScrollViewPortTimer_Tick(object sender, EventArgs e)
        {
            if (IsMoving)
            {
                this.Invoke(new ThreadStart(uxAutoScrollViewPortTimerTickThreadProc));
            }
            else
            {
                // Once the drag has ended, the timer is stopped and the flag is cleared. The next
                // drag that leaves the surface restarts it; under MouseMove's lock, a drag that
                // started meanwhile keeps it running.
                lock (AutoScrollViewPortTimer)
                {
                    if (!IsMoving)
                    {
                        AutoScrollViewPortTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        AutoScrollViewPortTimerEnabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Computes how far the cursor lies outside the visible surface on each axis, or zero when
        /// it is inside on that axis. For example, with the surface spanning screen x 100..500, a
        /// cursor at 530 gives moveOutX 30 and a cursor at 80 gives -20.
        /// </summary>
        private void uxAutoScrollViewPortTimerTickThreadProc()
        {
            DesignSurface parentDesignSurface = ContainedDesignSurface.Parent as DesignSurface;
            Rectangle rect = parentDesignSurface.RectangleToScreen(parentDesignSurface.ClientRectangle);
            Point currentPos = Cursor.Position;
            int moveOutX = 0;
            int moveOutY = 0;
            if (currentPos.X < rect.X || currentPos.X > rect.X + rect.Width)
            {
                if (currentPos.X < rect.X)
                {
                    moveOutX = currentPos.X - rect.X;
                }
                else
                {
                    moveOutX = currentPos.X - (rect.X + rect.Width);
                }
            }
            if (currentPos.Y < rect.Y || currentPos.Y > rect.Y + rect.Height)
            {
                if (currentPos.Y < rect.Y)
                {
                    moveOutY = currentPos.Y - rect.Y;
                }
                else
                {
                    moveOutY = currentPos.Y - (rect.Y + rect.Height);
                }
            }
            // With no subscriber nothing changes, not even the start point. Otherwise the start
            // point moves by the negated overshoot, so the next move offset grows by the overshoot
            // and the tile advances with the scroll. For example, moveOutX 30 shifts the start X
            // from 500 to 470 and requests a horizontal scroll of -30. A tick with the cursor back
            // inside passes (0,0).
            if (AutoScrollViewPortRequested != null)
            {
                // We moved out of the design surface -> the ContainedDesignSurface is getting autoscrolled,
                // so shift the starting cursor position of the move accordingly.
                CursorPositionOnBeginMove = new Point(CursorPositionOnBeginMove.X - moveOutX, CursorPositionOnBeginMove.Y - moveOutY);

                // Trigger the autoscrolling
                AutoScrollViewPortEventArgs e = new AutoScrollViewPortEventArgs(-moveOutX, -moveOutY);
                AutoScrollViewPortRequested(this, e);
            }
        }

        /// <summary>
        /// Chain, rechain and unchain need at least two selected tasks. Cut, copy, delete and
        /// create-function need at least one. Paste is left as it is.
        /// </summary>
        private void uxContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (ContainedDesignSurface.SelectedControls.Count > 1)
            {
                // Two or more controls are selected -> these may be chained or unchained, so show all commands.
                chainSelectedTasksToolStripMenuItem.Enabled = true;
                unchainSelectedTasksToolStripMenuItem.Enabled = true;
                rechainSelectedTasksToolStripMenuItem.Enabled = true;
            }
            else
            {
                chainSelectedTasksToolStripMenuItem.Enabled = false;
                unchainSelectedTasksToolStripMenuItem.Enabled = false;
                rechainSelectedTasksToolStripMenuItem.Enabled = false;
            }
            if (ContainedDesignSurface.SelectedControls.Count > 0)
            {
                // At least one control is selected -> allow the user all operations that can be performed on the selection.
                uxCutToolStripMenuItem.Enabled = true;
                uxCopyToolStripMenuItem.Enabled = true;
                uxDeleteToolStripMenuItem.Enabled = true;
                uxCreateFunctionFromSelectedToolStripMenuItem.Enabled = true;
            }
            else
            {
                uxCutToolStripMenuItem.Enabled = false;
                uxCopyToolStripMenuItem.Enabled = false;
                uxDeleteToolStripMenuItem.Enabled = false;
                uxCreateFunctionFromSelectedToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Only drops that allow exactly Copy are considered. The data is looked up under the full
        /// type name of Output first, then of Input. An input may be dropped on a different task
        /// that has outputs, and an output on a different task that has inputs; anything else shows
        /// the no-drop effect.
        /// </summary>
        private void TaskControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            // Determine if we are allowed to drop something here.
            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                InputOutputBase socket = e.Data.GetData(typeof(Output).FullName) as InputOutputBase;
                if (socket == null)
                {
                    socket = e.Data.GetData(typeof(Input).FullName) as InputOutputBase;
                }
                // Determine if we are dropping a socket control and if so then determine if the connection is possible now.
                if (socket != null)
                {
                    IInput input = socket as IInput;
                    IOutput output = socket as IOutput;
                    if (input != null && input.Parent != this.TaskCore && this.TaskCore.Outputs.Count > 0)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else if (output != null && output.Parent != this.TaskCore && this.TaskCore.Inputs.Count > 0)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }

        /// <summary>
        /// Repeats DragEnter's checks, then connects to the first socket of the opposite kind: a
        /// dropped input is wired to this task's Outputs[0], and a dropped output to Inputs[0]. A
        /// duplicate pairing is reported in a message box and nothing is added.
        /// </summary>
        private void TaskControl_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            // Determine if we are allowed to drop something here.
            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                InputOutputBase socket = e.Data.GetData(typeof(Output).FullName) as InputOutputBase;
                if (socket == null)
                {
                    socket = e.Data.GetData(typeof(Input).FullName) as InputOutputBase;
                }
                // Determine if we are dropping a socket control and if so then connect it.
                if (socket != null)
                {
                    IInput input = socket as IInput;
                    IOutput output = socket as IOutput;
                    try
                    {
                        if (input != null && input.Parent != this.TaskCore && this.TaskCore.Outputs.Count > 0)
                        {
                            IConnection connection = new Connection(input, this.TaskCore.Outputs[0]);
                            ContainedDesignSurface.AddConnectionControl(connection);
                        }
                        else if (output != null && output.Parent != this.TaskCore && this.TaskCore.Inputs.Count > 0)
                        {
                            IConnection connection = new Connection(this.TaskCore.Inputs[0], output);
                            ContainedDesignSurface.AddConnectionControl(connection);
                        }
                    }
                    catch (DuplicateConnectionException)
                    {
                        MessageBox.Show("There is already a connection between these two input/output sockets.  You can only have a single connection between two given input/output sockets.", "Create Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void selectFromHereUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectFromHereUpRequested != null)
            {
                SelectFromHereUpRequested(this, new EventArgs());
            }
        }
        private void selectFromHereDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectFromHereDownRequested != null)
            {
                SelectFromHereDownRequested(this, new EventArgs());
            }
        }
        private void runFromHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RunFromHereRequested != null)
            {
                RunFromHereRequested(this, new EventArgs());
            }
        }
        #endregion

        #region Delegates to deal with cross-threading issues (using Invoke())
        /// <summary>
        /// Returns only the message set for this control, not the title or the icon.
        /// </summary>
        internal string GetToolTip()
        {
            return uxToolTip.GetToolTip(this);
        }

        /// <summary>
        /// Only Failed shows a tooltip, with the core's LastError as the message. Every other known
        /// result clears it with empty strings, and an unknown RunResult throws.
        /// </summary>
        internal void SetToolTip()
        {
            switch (TaskCore.RunResult)
            {
                case RunResult.None:
                case RunResult.Running:
                case RunResult.SucceededTrue:
                case RunResult.SucceededFalse:
                case RunResult.Disabled:
                    SetToolTip("", "", ToolTipIcon.Info);
                    break;
                case RunResult.Failed:
                    SetToolTip(TaskCore.LastError, "Task Run Error", ToolTipIcon.Error);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Each part is set through Invoke, which runs on the thread that owns this control and
        /// blocks until done, so this can be called from the core's event handlers. Invoke needs
        /// the control's window handle to exist.
        /// </summary>
        internal void SetToolTip(string message, string title, ToolTipIcon icon)
        {
            this.Invoke(new ParameterizedThreadStart(SetToolTipInvoked), message);
            this.Invoke(new ParameterizedThreadStart(SetToolTipTitleInvoked), title);
            this.Invoke(new ParameterizedThreadStart(SetToolTipIconInvoked), icon);
        }
        /// <summary>
        /// The order matters. The control is first reset to its unzoomed size and location, so
        /// measuring and socket layout happen at zoom 1.0; the background is then painted at that
        /// size, and only afterwards is everything scaled by the zoom. Scaling without the reset
        /// would compound: two refreshes at zoom 1.5 would give 2.25. The static background lock
        /// serialises refreshes across all task controls.
        /// </summary>
        internal void RefreshView()
        {
            lock (BackgroundImageSyncObject)
            {
                // Controls can't be manipulated in Mono unless the main form is shown, so temporarily skip this while
                // we're using the IDE to design the appearance of our TaskControl type.
                if (!DesignMode)
                {
                    // This improves screen redraws considerably
                    this.Hide();
                    ResetControlToOriginalSizeAndLocation();
                    RefreshControlSize();
                    ConfigureSocketControls();
                    UpdateBackgroundImage(this);
                    ScaleToZoomFactor(ZoomFactor);
                    UpdateRegion();
                    // Show raises VisibleChanged, which restarts the flash for a running task, so
                    // the refresh leaves it flashing with the running images on.
                    this.Show();
                }
            }
        }
        protected static bool ImagesInitialized
        {
            get { return _imagesInitialized; }
            set { _imagesInitialized = value; }
        }
        /// <summary>
        /// Normal-state pieces of the nine-part frame: four corners, four edges and a centre,
        /// shared by every instance. The properties that follow hold the same nine pieces for the
        /// selected, running, succeeded, failed and inactive states.
        /// </summary>
        protected static Bitmap BackgroundImageTopLeft
        {
            get { return _backgroundImageTopLeft; }
            set { _backgroundImageTopLeft = value; }
        }
        protected static Bitmap BackgroundImageTopCenter
        {
            get { return _backgroundImageTopCenter; }
            set { _backgroundImageTopCenter = value; }
        }
        protected static Bitmap BackgroundImageTopRight
        {
            get { return _backgroundImageTopRight; }
            set { _backgroundImageTopRight = value; }
        }
        protected static Bitmap BackgroundImageMiddleLeft
        {
            get { return _backgroundImageMiddleLeft; }
            set { _backgroundImageMiddleLeft = value; }
        }
        protected static Bitmap BackgroundImageMiddleCenter
        {
            get { return _backgroundImageMiddleCenter; }
            set { _backgroundImageMiddleCenter = value; }
        }
        protected static Bitmap BackgroundImageMiddleRight
        {
            get { return _backgroundImageMiddleRight; }
            set { _backgroundImageMiddleRight = value; }
        }
        protected static Bitmap BackgroundImageBottomLeft
        {
            get { return _backgroundImageBottomLeft; }
            set { _backgroundImageBottomLeft = value; }
        }
        protected static Bitmap BackgroundImageBottomCenter
        {
            get { return _backgroundImageBottomCenter; }
            set { _backgroundImageBottomCenter = value; }
        }
        protected static Bitmap BackgroundImageBottomRight
        {
            get { return _backgroundImageBottomRight; }
            set { _backgroundImageBottomRight = value; }
        }

        protected static Bitmap BackgroundImageTopLeftSelected
        {
            get { return _backgroundImageTopLeftSelected; }
            set { _backgroundImageTopLeftSelected = value; }
        }
        protected static Bitmap BackgroundImageTopCenterSelected
        {
            get { return _backgroundImageTopCenterSelected; }
            set { _backgroundImageTopCenterSelected = value; }
        }
        protected static Bitmap BackgroundImageTopRightSelected
        {
            get { return _backgroundImageTopRightSelected; }
            set { _backgroundImageTopRightSelected = value; }
        }
        protected static Bitmap BackgroundImageMiddleLeftSelected
        {
            get { return _backgroundImageMiddleLeftSelected; }
            set { _backgroundImageMiddleLeftSelected = value; }
        }
        protected static Bitmap BackgroundImageMiddleCenterSelected
        {
            get { return _backgroundImageMiddleCenterSelected; }
            set { _backgroundImageMiddleCenterSelected = value; }
        }
        protected static Bitmap BackgroundImageMiddleRightSelected
        {
            get { return _backgroundImageMiddleRightSelected; }
            set { _backgroundImageMiddleRightSelected = value; }
        }
        protected static Bitmap BackgroundImageBottomLeftSelected
        {
            get { return _backgroundImageBottomLeftSelected; }
            set { _backgroundImageBottomLeftSelected = value; }
        }
        protected static Bitmap BackgroundImageBottomCenterSelected
        {
            get { return _backgroundImageBottomCenterSelected; }
            set { _backgroundImageBottomCenterSelected = value; }
        }
        protected static Bitmap BackgroundImageBottomRightSelected
        {
            get { return _backgroundImageBottomRightSelected; }
            set { _backgroundImageBottomRightSelected = value; }
        }

        protected static Bitmap BackgroundImageTopLeftRunning
        {
            get { return _backgroundImageTopLeftRunning; }
            set { _backgroundImageTopLeftRunning = value; }
        }
        protected static Bitmap BackgroundImageTopCenterRunning
        {
            get { return _backgroundImageTopCenterRunning; }
            set { _backgroundImageTopCenterRunning = value; }
        }
        protected static Bitmap BackgroundImageTopRightRunning
        {
            get { return _backgroundImageTopRightRunning; }
            set { _backgroundImageTopRightRunning = value; }
        }
        protected static Bitmap BackgroundImageMiddleLeftRunning
        {
            get { return _backgroundImageMiddleLeftRunning; }
            set { _backgroundImageMiddleLeftRunning = value; }
        }
        protected static Bitmap BackgroundImageMiddleCenterRunning
        {
            get { return _backgroundImageMiddleCenterRunning; }
            set { _backgroundImageMiddleCenterRunning = value; }
        }
        protected static Bitmap BackgroundImageMiddleRightRunning
        {
            get { return _backgroundImageMiddleRightRunning; }
            set { _backgroundImageMiddleRightRunning = value; }
        }
        protected static Bitmap BackgroundImageBottomLeftRunning
        {
            get { return _backgroundImageBottomLeftRunning; }
            set { _backgroundImageBottomLeftRunning = value; }
        }
        protected static Bitmap BackgroundImageBottomCenterRunning
        {
            get { return _backgroundImageBottomCenterRunning; }
            set { _backgroundImageBottomCenterRunning = value; }
        }
        protected static Bitmap BackgroundImageBottomRightRunning
        {
            get { return _backgroundImageBottomRightRunning; }
            set { _backgroundImageBottomRightRunning = value; }
        }

        protected static Bitmap BackgroundImageTopLeftSucceededTrue
        {
            get { return _backgroundImageTopLeftSucceededTrue; }
            set { _backgroundImageTopLeftSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageTopCenterSucceededTrue
        {
            get { return _backgroundImageTopCenterSucceededTrue; }
            set { _backgroundImageTopCenterSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageTopRightSucceededTrue
        {
            get { return _backgroundImageTopRightSucceededTrue; }
            set { _backgroundImageTopRightSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageMiddleLeftSucceededTrue
        {
            get { return _backgroundImageMiddleLeftSucceededTrue; }
            set { _backgroundImageMiddleLeftSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageMiddleCenterSucceededTrue
        {
            get { return _backgroundImageMiddleCenterSucceededTrue; }
            set { _backgroundImageMiddleCenterSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageMiddleRightSucceededTrue
        {
            get { return _backgroundImageMiddleRightSucceededTrue; }
            set { _backgroundImageMiddleRightSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageBottomLeftSucceededTrue
        {
            get { return _backgroundImageBottomLeftSucceededTrue; }
            set { _backgroundImageBottomLeftSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageBottomCenterSucceededTrue
        {
            get { return _backgroundImageBottomCenterSucceededTrue; }
            set { _backgroundImageBottomCenterSucceededTrue = value; }
        }
        protected static Bitmap BackgroundImageBottomRightSucceededTrue
        {
            get { return _backgroundImageBottomRightSucceededTrue; }
            set { _backgroundImageBottomRightSucceededTrue = value; }
        }

        protected static Bitmap BackgroundImageTopLeftSucceededFalse
        {
            get { return _backgroundImageTopLeftSucceededFalse; }
            set { _backgroundImageTopLeftSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageTopCenterSucceededFalse
        {
            get { return _backgroundImageTopCenterSucceededFalse; }
            set { _backgroundImageTopCenterSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageTopRightSucceededFalse
        {
            get { return _backgroundImageTopRightSucceededFalse; }
            set { _backgroundImageTopRightSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageMiddleLeftSucceededFalse
        {
            get { return _backgroundImageMiddleLeftSucceededFalse; }
            set { _backgroundImageMiddleLeftSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageMiddleCenterSucceededFalse
        {
            get { return _backgroundImageMiddleCenterSucceededFalse; }
            set { _backgroundImageMiddleCenterSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageMiddleRightSucceededFalse
        {
            get { return _backgroundImageMiddleRightSucceededFalse; }
            set { _backgroundImageMiddleRightSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageBottomLeftSucceededFalse
        {
            get { return _backgroundImageBottomLeftSucceededFalse; }
            set { _backgroundImageBottomLeftSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageBottomCenterSucceededFalse
        {
            get { return _backgroundImageBottomCenterSucceededFalse; }
            set { _backgroundImageBottomCenterSucceededFalse = value; }
        }
        protected static Bitmap BackgroundImageBottomRightSucceededFalse
        {
            get { return _backgroundImageBottomRightSucceededFalse; }
            set { _backgroundImageBottomRightSucceededFalse = value; }
        }

        protected static Bitmap BackgroundImageTopLeftFailed
        {
            get { return _backgroundImageTopLeftFailed; }
            set { _backgroundImageTopLeftFailed = value; }
        }
        protected static Bitmap BackgroundImageTopCenterFailed
        {
            get { return _backgroundImageTopCenterFailed; }
            set { _backgroundImageTopCenterFailed = value; }
        }
        protected static Bitmap BackgroundImageTopRightFailed
        {
            get { return _backgroundImageTopRightFailed; }
            set { _backgroundImageTopRightFailed = value; }
        }
        protected static Bitmap BackgroundImageMiddleLeftFailed
        {
            get { return _backgroundImageMiddleLeftFailed; }
            set { _backgroundImageMiddleLeftFailed = value; }
        }
        protected static Bitmap BackgroundImageMiddleCenterFailed
        {
            get { return _backgroundImageMiddleCenterFailed; }
            set { _backgroundImageMiddleCenterFailed = value; }
        }
        protected static Bitmap BackgroundImageMiddleRightFailed
        {
            get { return _backgroundImageMiddleRightFailed; }
            set { _backgroundImageMiddleRightFailed = value; }
        }
        protected static Bitmap BackgroundImageBottomLeftFailed
        {
            get { return _backgroundImageBottomLeftFailed; }
            set { _backgroundImageBottomLeftFailed = value; }
        }
        protected static Bitmap BackgroundImageBottomCenterFailed
        {
            get { return _backgroundImageBottomCenterFailed; }
            set { _backgroundImageBottomCenterFailed = value; }
        }
        protected static Bitmap BackgroundImageBottomRightFailed
        {
            get { return _backgroundImageBottomRightFailed; }
            set { _backgroundImageBottomRightFailed = value; }
        }

        protected static Bitmap BackgroundImageTopLeftInactive
        {
            get { return _backgroundImageTopLeftInactive; }
            set { _backgroundImageTopLeftInactive = value; }
        }
        protected static Bitmap BackgroundImageTopCenterInactive
        {
            get { return _backgroundImageTopCenterInactive; }
            set { _backgroundImageTopCenterInactive = value; }
        }
        protected static Bitmap BackgroundImageTopRightInactive
        {
            get { return _backgroundImageTopRightInactive; }
            set { _backgroundImageTopRightInactive = value; }
        }
        protected static Bitmap BackgroundImageMiddleLeftInactive
        {
            get { return _backgroundImageMiddleLeftInactive; }
            set { _backgroundImageMiddleLeftInactive = value; }
        }
        protected static Bitmap BackgroundImageMiddleCenterInactive
        {
            get { return _backgroundImageMiddleCenterInactive; }
            set { _backgroundImageMiddleCenterInactive = value; }
        }
        protected static Bitmap BackgroundImageMiddleRightInactive
        {
            get { return _backgroundImageMiddleRightInactive; }
            set { _backgroundImageMiddleRightInactive = value; }
        }
        protected static Bitmap BackgroundImageBottomLeftInactive
        {
            get { return _backgroundImageBottomLeftInactive; }
            set { _backgroundImageBottomLeftInactive = value; }
        }
        protected static Bitmap BackgroundImageBottomCenterInactive
        {
            get { return _backgroundImageBottomCenterInactive; }
            set { _backgroundImageBottomCenterInactive = value; }
        }
        protected static Bitmap BackgroundImageBottomRightInactive
        {
            get { return _backgroundImageBottomRightInactive; }
            set { _backgroundImageBottomRightInactive = value; }
        }

        /// <summary>
        /// Per-instance current set, chosen by SetActiveImage and read by UpdateBackgroundImage.
        /// These fields refer to the shared static bitmaps, which other instances use too.
        /// </summary>
        protected Bitmap BackgroundImageTopLeftCurrent
        {
            get { return _backgroundImageTopLeftCurrent; }
            set { _backgroundImageTopLeftCurrent = value; }
        }
        protected Bitmap BackgroundImageTopCenterCurrent
        {
            get { return _backgroundImageTopCenterCurrent; }
            set { _backgroundImageTopCenterCurrent = value; }
        }
        protected Bitmap BackgroundImageTopRightCurrent
        {
            get { return _backgroundImageTopRightCurrent; }
            set { _backgroundImageTopRightCurrent = value; }
        }
        protected Bitmap BackgroundImageMiddleLeftCurrent
        {
            get { return _backgroundImageMiddleLeftCurrent; }
            set { _backgroundImageMiddleLeftCurrent = value; }
        }
        protected Bitmap BackgroundImageMiddleCenterCurrent
        {
            get { return _backgroundImageMiddleCenterCurrent; }
            set { _backgroundImageMiddleCenterCurrent = value; }
        }
        protected Bitmap BackgroundImageMiddleRightCurrent
        {
            get { return _backgroundImageMiddleRightCurrent; }
            set { _backgroundImageMiddleRightCurrent = value; }
        }
        protected Bitmap BackgroundImageBottomLeftCurrent
        {
            get { return _backgroundImageBottomLeftCurrent; }
            set { _backgroundImageBottomLeftCurrent = value; }
        }
        protected Bitmap BackgroundImageBottomCenterCurrent
        {
            get { return _backgroundImageBottomCenterCurrent; }
            set { _backgroundImageBottomCenterCurrent = value; }
        }
        protected Bitmap BackgroundImageBottomRightCurrent
        {
            get { return _backgroundImageBottomRightCurrent; }
            set { _backgroundImageBottomRightCurrent = value; }
        }
        /// <summary>
        /// RefreshControlSize applies this to the name label. The field default, MiddleCenter,
        /// replaces the designer's TopCenter.
        /// </summary>
        protected ContentAlignment TitleAlignment
        {
            get { return _titleAlignment; }
            set { _titleAlignment = value; }
        }
        /// <summary>
        /// Vertical position of the label in unzoomed pixels, default 20. That is the same gap the
        /// embedded control's top margin adds below the top strip.
        /// </summary>
        protected int TitleVerticalOffset
        {
            get { return _titleVerticalOffset; }
            set { _titleVerticalOffset = value; }
        }
        protected int TitleHorizontalOffset
        {
            get { return _titleHorizontalOffset; }
            set { _titleHorizontalOffset = value; }
        }
        /// <summary>
        /// RefreshControlSize adds this once to the measured name width, and adds TaskExtraHeight
        /// once to the top and bottom strips; both default to 15.
        /// </summary>
        protected int TaskExtraWidth
        {
            get { return _taskExtraWidth; }
            set { _taskExtraWidth = value; }
        }
        protected int TaskExtraHeight
        {
            get { return _taskExtraHeight; }
            set { _taskExtraHeight = value; }
        }
        /// <summary>
        /// Gap between neighbouring socket controls, default 10. RefreshControlSize also adds it
        /// per socket when it reserves width for a socket row.
        /// </summary>
        protected int SocketSpacing
        {
            get { return _socketSpacing; }
            set { _socketSpacing = value; }
        }
        /// <summary>
        /// Default 20 by 20. It is read whenever socket controls are created, reset or counted for
        /// width.
        /// </summary>
        protected Size SocketControlSize
        {
            get { return _socketControlSize; }
            set 
            { 
                _socketControlSize = value;
                throw new NotImplementedException("Still need to resize all of the socket controls here");
            }
        }
        public int InputConnectionLineHorizontalOffset
        {
            get { return _inputConnectionLineHorizontalOffset; }
            set { _inputConnectionLineHorizontalOffset = value; }
        }
        public int InputConnectionLineVerticalOffset
        {
            get { return _inputConnectionLineVerticalOffset; }
            set { _inputConnectionLineVerticalOffset = value; }
        }
        public int OutputConnectionLineHorizontalOffset
        {
            get { return _outputConnectionLineHorizontalOffset; }
            set { _outputConnectionLineHorizontalOffset = value; }
        }
        public int OutputConnectionLineVerticalOffset
        {
            get { return _outputConnectionLineVerticalOffset; }
            set { _outputConnectionLineVerticalOffset = value; }
        }
        /// <summary>
        /// Margins around the embedded control, filled from the edge bitmap sizes in
        /// CommonConstructor. They are zero until then.
        /// </summary>
        protected int EmbeddedControlTopMargin
        {
            get { return _embeddedControlTopMargin; }
            set { _embeddedControlTopMargin = value; }
        }
        protected int EmbeddedControlBottomMargin
        {
            get { return _embeddedControlBottomMargin; }
            set { _embeddedControlBottomMargin = value; }
        }
        protected int EmbeddedControlLeftMargin
        {
            get { return _embeddedControlLeftMargin; }
            set { _embeddedControlLeftMargin = value; }
        }
        protected int EmbeddedControlRightMargin
        {
            get { return _embeddedControlRightMargin; }
            set { _embeddedControlRightMargin = value; }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. The same message is set on the tile and on the
        /// name label, so hovering over either shows it.
        /// </summary>
        private void SetToolTipInvoked(object param)
        {
            string message = (string)param;
            uxToolTip.SetToolTip(this, message);
            uxToolTip.SetToolTip(uxName, message);
        }

        private void SetToolTipTitleInvoked(object param)
        {
            string title = (string)param;
            uxToolTip.ToolTipTitle = title;
        }

        private void SetToolTipIconInvoked(object param)
        {
            ToolTipIcon icon = (ToolTipIcon)param;
            uxToolTip.ToolTipIcon = icon;
        }

        #endregion

        /// <summary>
        /// Rebuilds socket children only on the first call or when a count no longer matches the
        /// core, so sockets whose counts are unchanged keep their controls and connection handlers.
        /// Both rows are re-centred on every call; inputs keep their own Top, and outputs sit on
        /// the bottom edge.
        /// </summary>
        private void ConfigureSocketControls()
        {
            ClearSocketControls();

            // Recreate the input socket controls if they don't match the inputs of the task.
            List<InputSocketControl> existingInputControls = new List<InputSocketControl>();
            foreach (Control ctl in this.Controls)
            {
                InputSocketControl inputControl = ctl as InputSocketControl;
                if (inputControl != null)
                {
                    existingInputControls.Add(inputControl);
                }
            }
            // Compares the count with the core's current Inputs, so adding or removing one input
            // on the core rebuilds every input control, not just the difference.
            if (!SocketControlsInitialized || existingInputControls.Count != TaskCore.Inputs.Count)
            {
                foreach (Control ctl in existingInputControls)
                {
                    Controls.Remove(ctl);
                }
                // Each input creates its own control. The cast throws InvalidCastException if
                // CreateControl returns anything other than an InputSocketControl.
                foreach (IInput input in TaskCore.Inputs)
                {
                    InputSocketControl inputControl = (InputSocketControl)input.CreateControl();
                    inputControl.Size = SocketControlSize;
                    inputControl.ConnectionCreated += SocketControl_ConnectionCreated;
                    Controls.Add(inputControl);
                    inputControl.Visible = true;
                }
            }
            // Center the input socket controls horizontally.
            if (InputControls.Count > 0)
            {
                // Uses the first control's width for all sockets and integer division. For
                // example, three 20-wide inputs with spacing 10 span 80 pixels; on a 120-wide tile
                // they start at 60 - 40 = 20, then at 50 and 80.
                int inputWidth = InputControls[0].Width;
                int inputsTotalWidth = InputControls.Count * inputWidth + (InputControls.Count - 1) * SocketSpacing;
                int inputIndex = 0;
                foreach (InputSocketControl inputControl in InputControls)
                {
                    inputControl.Left = this.Width / 2 - inputsTotalWidth / 2 + inputIndex * (inputWidth + SocketSpacing);
                    inputIndex++;
                }
            }

            // Recreate the output socket controls if they don't match the outputs of the task.
            List<OutputSocketControl> existingOutputControls = new List<OutputSocketControl>();
            foreach (Control ctl in this.Controls)
            {
                OutputSocketControl outputControl = ctl as OutputSocketControl;
                if (outputControl != null)
                {
                    existingOutputControls.Add(outputControl);
                }
            }
            if (!SocketControlsInitialized || existingOutputControls.Count != TaskCore.Outputs.Count)
            {
                foreach (Control ctl in existingOutputControls)
                {
                    Controls.Remove(ctl);
                }
                foreach (IOutput output in TaskCore.Outputs)
                {
                    OutputSocketControl outputControl = (OutputSocketControl)output.CreateControl();
                    outputControl.Size = SocketControlSize;
                    outputControl.ConnectionCreated += SocketControl_ConnectionCreated;
                    Controls.Add(outputControl);
                }
            }
            // Center the output socket controls horizontally at the bottom of the task.
            if (OutputControls.Count > 0)
            {
                int outputWidth = OutputControls[0].Width;
                int outputsTotalWidth = OutputControls.Count * outputWidth + (OutputControls.Count - 1) * SocketSpacing;
                int outputIndex = 0;
                foreach (OutputSocketControl outputControl in OutputControls)
                {
                    outputControl.Left = this.Width / 2 - outputsTotalWidth / 2 + outputIndex * (outputWidth + SocketSpacing);
                    // Bottom-aligns each output with the tile's current unzoomed height.
                    outputControl.Top = this.Height - outputControl.Height;
                    outputIndex++;
                }
            }
            SocketControlsInitialized = true;
        }

        /// <summary>
        /// Runs only before the first configuration. It removes all socket children, including
        /// subclasses other than input and output, so the first build starts clean; later calls
        /// remove nothing.
        /// </summary>
        private void ClearSocketControls()
        {
            if (!SocketControlsInitialized)
            {
                List<SocketControl> socketControls = new List<SocketControl>();
                foreach (Control ctl in this.Controls)
                {
                    SocketControl socketControl = ctl as SocketControl;
                    if (socketControl != null)
                    {
                        socketControls.Add(socketControl);
                    }
                }
                // Removal happens after the scan, because Controls must not change while it is
                // being enumerated.
                foreach (SocketControl socketControl in socketControls)
                {
                    Controls.Remove(socketControl);
                }
            }
        }

        /// <summary>
        /// Undoes the previous zoom before a refresh: sockets, label, font, embedded control and
        /// location go back to their unscaled values.
        /// </summary>
        private void ResetControlToOriginalSizeAndLocation()
        {
            foreach (Control ctl in this.Controls)
            {
                SocketControl socketControl = ctl as SocketControl;
                if (socketControl != null)
                {
                    socketControl.Size = SocketControlSize;
                }
            }
            // 105 by 13 is the label's designer size.
            uxName.Size = new Size(105, 13);
            this.Font = OriginalFont;
            if (EmbeddedControl != null)
            {
                EmbeddedControl.Size = EmbeddedControlOriginalSize;
                IEmbeddedControl embeddedControl = (IEmbeddedControl)EmbeddedControl;
                // The embedded control resets its own children, because Control.Scale also scaled
                // them.
                embeddedControl.ResetChildrenToOriginalSizeAndPosition(TaskCore.TaskImplementation);
            }
            try
            {
                SuppressTaskCoreLocationUnzoomedUpdate = true;
                // Truncates the stored float location to whole pixels; for example, (100.6, 60.4)
                // becomes (100, 60). The core keeps its fractions because the Move handler is
                // suppressed here.
                this.Location = new Point((int)TaskCore.LocationUnzoomed.X, (int)TaskCore.LocationUnzoomed.Y);
            }
            finally
            {
                SuppressTaskCoreLocationUnzoomedUpdate = false;
            }
        }

        /// <summary>
        /// The width is the largest of three needs, and the height the larger of two. Example: a
        /// name measuring 60 pixels (with MinimumSize.Width at most 60), two 8-pixel side strips
        /// and extra width 15 give 91. One input needs (1+1)*(10+20) = 60 and two outputs need 3*30
        /// = 90, so the width stays 91 unless the embedded control plus its margins is wider.
        /// </summary>
        private void RefreshControlSize()
        {
            int width = 0;
            int height = 0;
            Control embeddedControl = EmbeddedControl;
            // Measures with the label's font, which at this point is the reset OriginalFont,
            // because RefreshView resets before it sizes.
            using (Graphics graphics = uxName.CreateGraphics())
            {
                width = (int)graphics.MeasureString(TaskCore.TaskInstanceName, uxName.Font).Width;
            }
            // MinimumSize.Width is a floor for the text part only; the edge strips and the extra
            // width are added on top of it.
            if (width < this.MinimumSize.Width)
            {
                width = this.MinimumSize.Width;
            }
            width += BackgroundImageMiddleLeft.Width + BackgroundImageMiddleRight.Width;
            width += TaskExtraWidth;

            // Make room for all input and output sockets.
            int inputsWidth = (TaskCore.Inputs.Count + 1) * (SocketSpacing + SocketControlSize.Width);
            int outputsWidth = (TaskCore.Outputs.Count + 1) * (SocketSpacing + SocketControlSize.Width);
            // Each row reserve counts one socket more than exists, which leaves room for one extra
            // socket and gap.
            int socketsWidth = Math.Max(inputsWidth, outputsWidth);
            if (width < socketsWidth)
            {
                width = socketsWidth;
            }

            // Make room for the embedded control.
            bool widthSetByEmbeddedControl = false;
            if (embeddedControl != null)
            {
                int embeddedControlWidth = EmbeddedControlLeftMargin + embeddedControl.Width + EmbeddedControlRightMargin;
                if (width < embeddedControlWidth)
                {
                    width = embeddedControlWidth;
                    widthSetByEmbeddedControl = true;
                }
            }
            // The height is the top and bottom strips plus TaskExtraHeight, raised to fit the
            // embedded control with its margins; those margins include the 20-pixel gap below the
            // top strip.
            height = BackgroundImageTopCenter.Height;
            height += BackgroundImageBottomCenter.Height;
            height += TaskExtraHeight;
            if (embeddedControl != null)
            {
                int embeddedControlHeight = EmbeddedControlTopMargin + embeddedControl.Height + EmbeddedControlBottomMargin;
                if (height < embeddedControlHeight)
                {
                    height = embeddedControlHeight;
                }
            }

            // Stored before assignment, so UpdateBackgroundImage draws at the unzoomed size.
            WidthUnscaled = width;
            HeightUnscaled = height;
            this.Width = WidthUnscaled;
            this.Height = HeightUnscaled;
            uxName.Left = TitleHorizontalOffset;
            uxName.Top = TitleVerticalOffset;
            // The label spans the full tile width, so TitleAlignment positions the text relative
            // to the whole tile.
            uxName.Width = this.Width;
            uxName.TextAlign = TitleAlignment;
            uxName.Text = TaskCore.TaskInstanceName;
            if (embeddedControl != null)
            {
                embeddedControl.Top = EmbeddedControlTopMargin;
                embeddedControl.Left = EmbeddedControlLeftMargin;
                // An embedded control that set the width stays at the left margin. A narrower one
                // is centred: for example, a 60-wide control on a 120-wide tile gets Left 30.
                if (!widthSetByEmbeddedControl)
                {
                    embeddedControl.Left = this.Width / 2 - embeddedControl.Width / 2;
                }
            }
        }

        /// <summary>
        /// Static, and takes the control as a parameter. It builds a new bitmap at the unscaled
        /// size, draws the four corners unscaled, tiles the four edges and the centre between them,
        /// then swaps the bitmap in and disposes the old one. With no core attached it does
        /// nothing.
        /// </summary>
        private static void UpdateBackgroundImage(TaskControl taskControl)
        {
            lock (BackgroundImageSyncObject)
            {
                if (taskControl.TaskCore != null)
                {
                    int cornersHeight = 0;
                    int cornersWidth = 0;
                    Bitmap backgroundImage = new Bitmap(taskControl.WidthUnscaled, taskControl.HeightUnscaled);
                    Graphics graphics = Graphics.FromImage(backgroundImage);
                    taskControl.SetActiveImage();

                    // Draw the corners.
                    Bitmap image = taskControl.BackgroundImageTopLeftCurrent;
                    int leftWidth = image.Width;
                    int topHeight = image.Height;
                    cornersWidth += image.Width;
                    cornersHeight += image.Height;
                    graphics.DrawImageUnscaled(image, 0, 0);

                    image = taskControl.BackgroundImageTopRightCurrent;
                    graphics.DrawImageUnscaled(image, backgroundImage.Width - image.Width, 0);

                    image = taskControl.BackgroundImageBottomLeftCurrent;
                    graphics.DrawImageUnscaled(image, 0, backgroundImage.Height - image.Height);

                    image = taskControl.BackgroundImageBottomRightCurrent;
                    cornersWidth += image.Width;
                    cornersHeight += image.Height;
                    graphics.DrawImageUnscaled(image, backgroundImage.Width - image.Width, backgroundImage.Height - image.Height);

                    // Corner sizes come from the top-left and bottom-right images only, so all
                    // four corners are expected to share those sizes. For example, a 120-wide tile
                    // with 10-pixel corners leaves a 100-pixel centre.
                    int centerWidth = backgroundImage.Width - cornersWidth;
                    int centerHeight = backgroundImage.Height - cornersHeight;

                    // Tile the edges and the center.
                    image = taskControl.BackgroundImageMiddleLeftCurrent;
                    using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
                    {
                        // Translating the brush to the fill's origin starts the tiling at the
                        // rectangle's corner instead of at the bitmap origin, so the tiles line up
                        // with the strip.
                        brush.TranslateTransform(0, topHeight);
                        graphics.FillRectangle(brush, 0, topHeight, image.Width, centerHeight);
                    }

                    image = taskControl.BackgroundImageMiddleCenterCurrent;
                    using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
                    {
                        brush.TranslateTransform(leftWidth, topHeight);
                        graphics.FillRectangle(brush, leftWidth, topHeight, centerWidth, centerHeight);
                    }

                    image = taskControl.BackgroundImageMiddleRightCurrent;
                    using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
                    {
                        brush.TranslateTransform(leftWidth + centerWidth, topHeight);
                        graphics.FillRectangle(brush, leftWidth + centerWidth, topHeight, image.Width, centerHeight);
                    }

                    image = taskControl.BackgroundImageTopCenterCurrent;
                    using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
                    {
                        brush.TranslateTransform(leftWidth, 0);
                        graphics.FillRectangle(brush, leftWidth, 0, centerWidth, image.Height);
                    }

                    image = taskControl.BackgroundImageBottomCenterCurrent;
                    using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
                    {
                        brush.TranslateTransform(leftWidth, topHeight + centerHeight);
                        graphics.FillRectangle(brush, leftWidth, topHeight + centerHeight, centerWidth, image.Height);
                    }

                    // Replace the old background image and release it.
                    Bitmap oldBackgroundImage = taskControl.BackgroundImage as Bitmap;
                    // The old image is disposed only after the new one is assigned, so the control
                    // never shows a disposed image. The static lock keeps other refreshes from
                    // drawing meanwhile.
                    taskControl.BackgroundImage = backgroundImage;
                    if (oldBackgroundImage != null)
                    {
                        oldBackgroundImage.Dispose();
                    }
                    graphics.Dispose();
                }
            }
        }

        /// <summary>
        /// Control.Scale multiplies the size and location of this control and its children by the
        /// factor, and the resulting location change is kept from reaching the core. The font is
        /// rebuilt at 8.25 times the zoom from OriginalFont's family and style, for example 16.5
        /// points at zoom 2, and only when it differs from the current font.
        /// </summary>
        private void ScaleToZoomFactor(float zoomFactor)
        {
            try
            {
                SuppressTaskCoreLocationUnzoomedUpdate = true;
                this.Scale(new SizeF(zoomFactor, zoomFactor));
                if (this.Font.Size != 8.25f * zoomFactor || this.Font.Style != OriginalFont.Style || this.Font.FontFamily != OriginalFont.FontFamily)
                {
                    this.Font = new Font(OriginalFont.FontFamily, 8.25f * zoomFactor, OriginalFont.Style);
                }
            }
            finally
            {
                SuppressTaskCoreLocationUnzoomedUpdate = false;
            }
        }

        private void UpdateRegion()
        {
        }

        /// <summary>
        /// Lays a borderless text box exactly over the hidden label, preselects the current name
        /// and focuses it. Enter or Escape, a press on the tile, or a selection change ends the
        /// edit.
        /// </summary>
        private void BeginEditName()
        {
            uxName.Visible = false;
            // Assigning through the property disposes any previous editor first, so calling this
            // twice leaves only one text box.
            NameEditingTextBox = new TextBox();
            Controls.Add(NameEditingTextBox);
            NameEditingTextBox.Location = uxName.Location;
            NameEditingTextBox.Size = uxName.Size;
            NameEditingTextBox.BorderStyle = BorderStyle.None;
            NameEditingTextBox.Text = TaskCore.TaskInstanceName;
            NameEditingTextBox.TextAlign = HorizontalAlignment.Center;
            NameEditingTextBox.KeyPress += NameEditingTextBox_KeyPress;
            NameEditingTextBox.SelectAll();
            NameEditingTextBox.Focus();
        }

        /// <summary>
        /// With save, the core's name is set first and then the label, so both match what was
        /// typed; without save the core is left untouched. When no editor is open it does nothing,
        /// so MouseDown and the Selected setter can call it at any time.
        /// </summary>
        private void EndEditName(bool save)
        {
            if (NameEditingTextBox != null)
            {
                if (save)
                {
                    TaskCore.TaskInstanceName = NameEditingTextBox.Text;
                    uxName.Text = NameEditingTextBox.Text;
                }
                NameEditingTextBox.KeyPress -= NameEditingTextBox_KeyPress;
                Controls.Remove(NameEditingTextBox);
                NameEditingTextBox.Dispose();
                NameEditingTextBox = null;
                uxName.Visible = true;
            }
        }

        /// <summary>
        /// Chooses the current nine images in three layered steps. The run result picks the base
        /// set, then Disable forces the inactive set, then selection overrides both unless a
        /// running task is in its flash-on phase. For example, a selected, disabled task shows the
        /// selected images, and a selected running task alternates between the running and selected
        /// images.
        /// </summary>
        private void SetActiveImage()
        {
            switch (TaskCore.RunResult)
            {
                case RunResult.None:
                case RunResult.Running:
                    BackgroundImageTopLeftCurrent = BackgroundImageTopLeft;
                    BackgroundImageTopCenterCurrent = BackgroundImageTopCenter;
                    BackgroundImageTopRightCurrent = BackgroundImageTopRight;
                    BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeft;
                    BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenter;
                    BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRight;
                    BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeft;
                    BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenter;
                    BackgroundImageBottomRightCurrent = BackgroundImageBottomRight;
                    // In the flash-off phase a running task uses the normal images, and in the
                    // flash-on phase the running images.
                    if (TaskCore.RunResult == RunResult.Running && IsFlashOn)
                    {
                        BackgroundImageTopLeftCurrent = BackgroundImageTopLeftRunning;
                        BackgroundImageTopCenterCurrent = BackgroundImageTopCenterRunning;
                        BackgroundImageTopRightCurrent = BackgroundImageTopRightRunning;
                        BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeftRunning;
                        BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenterRunning;
                        BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRightRunning;
                        BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeftRunning;
                        BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenterRunning;
                        BackgroundImageBottomRightCurrent = BackgroundImageBottomRightRunning;
                    }
                    break;
                case RunResult.SucceededTrue:
                    BackgroundImageTopLeftCurrent = BackgroundImageTopLeftSucceededTrue;
                    BackgroundImageTopCenterCurrent = BackgroundImageTopCenterSucceededTrue;
                    BackgroundImageTopRightCurrent = BackgroundImageTopRightSucceededTrue;
                    BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeftSucceededTrue;
                    BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenterSucceededTrue;
                    BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRightSucceededTrue;
                    BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeftSucceededTrue;
                    BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenterSucceededTrue;
                    BackgroundImageBottomRightCurrent = BackgroundImageBottomRightSucceededTrue;
                    break;
                case RunResult.SucceededFalse:
                    BackgroundImageTopLeftCurrent = BackgroundImageTopLeftSucceededFalse;
                    BackgroundImageTopCenterCurrent = BackgroundImageTopCenterSucceededFalse;
                    BackgroundImageTopRightCurrent = BackgroundImageTopRightSucceededFalse;
                    BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeftSucceededFalse;
                    BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenterSucceededFalse;
                    BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRightSucceededFalse;
                    BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeftSucceededFalse;
                    BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenterSucceededFalse;
                    BackgroundImageBottomRightCurrent = BackgroundImageBottomRightSucceededFalse;
                    break;
                case RunResult.Failed:
                    BackgroundImageTopLeftCurrent = BackgroundImageTopLeftFailed;
                    BackgroundImageTopCenterCurrent = BackgroundImageTopCenterFailed;
                    BackgroundImageTopRightCurrent = BackgroundImageTopRightFailed;
                    BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeftFailed;
                    BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenterFailed;
                    BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRightFailed;
                    BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeftFailed;
                    BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenterFailed;
                    BackgroundImageBottomRightCurrent = BackgroundImageBottomRightFailed;
                    break;
                case RunResult.Disabled:
                    BackgroundImageTopLeftCurrent = BackgroundImageTopLeftInactive;
                    BackgroundImageTopCenterCurrent = BackgroundImageTopCenterInactive;
                    BackgroundImageTopRightCurrent = BackgroundImageTopRightInactive;
                    BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeftInactive;
                    BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenterInactive;
                    BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRightInactive;
                    BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeftInactive;
                    BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenterInactive;
                    BackgroundImageBottomRightCurrent = BackgroundImageBottomRightInactive;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("this.Task.RunResult", TaskCore.RunResult, "Unknown RunResult value.");
            }
            // A disabled task is always shown as inactive.
            if (TaskCore.Disable)
            {
                BackgroundImageTopLeftCurrent = BackgroundImageTopLeftInactive;
                BackgroundImageTopCenterCurrent = BackgroundImageTopCenterInactive;
                BackgroundImageTopRightCurrent = BackgroundImageTopRightInactive;
                BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeftInactive;
                BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenterInactive;
                BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRightInactive;
                BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeftInactive;
                BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenterInactive;
                BackgroundImageBottomRightCurrent = BackgroundImageBottomRightInactive;
            }
            // The selection is shown unless the running flash is currently on.
            if (Selected)
            {
                if (TaskCore.RunResult != RunResult.Running || !IsFlashOn)
                {
                    BackgroundImageTopLeftCurrent = BackgroundImageTopLeftSelected;
                    BackgroundImageTopCenterCurrent = BackgroundImageTopCenterSelected;
                    BackgroundImageTopRightCurrent = BackgroundImageTopRightSelected;
                    BackgroundImageMiddleLeftCurrent = BackgroundImageMiddleLeftSelected;
                    BackgroundImageMiddleCenterCurrent = BackgroundImageMiddleCenterSelected;
                    BackgroundImageMiddleRightCurrent = BackgroundImageMiddleRightSelected;
                    BackgroundImageBottomLeftCurrent = BackgroundImageBottomLeftSelected;
                    BackgroundImageBottomCenterCurrent = BackgroundImageBottomCenterSelected;
                    BackgroundImageBottomRightCurrent = BackgroundImageBottomRightSelected;
                }
            }
        }

        /// <summary>
        /// Called on a double click detected by the click timer. It is empty here and is protected
        /// virtual, so a subclass can override it.
        /// </summary>
        protected virtual void OnInvokeCustomEditor()
        {
        }

        private static object _backgroundImageSyncObject = new object();
        /// <summary>
        /// Set once by the first constructor, so later instances skip loading and the bitmaps are
        /// not reloaded.
        /// </summary>
        private static bool _imagesInitialized = false;
        private static Bitmap _backgroundImageTopLeft;
        private static Bitmap _backgroundImageTopCenter;
        private static Bitmap _backgroundImageTopRight;
        private static Bitmap _backgroundImageMiddleLeft;
        private static Bitmap _backgroundImageMiddleCenter;
        private static Bitmap _backgroundImageMiddleRight;
        private static Bitmap _backgroundImageBottomLeft;
        private static Bitmap _backgroundImageBottomCenter;
        private static Bitmap _backgroundImageBottomRight;
        private static Bitmap _backgroundImageTopLeftSelected;
        private static Bitmap _backgroundImageTopCenterSelected;
        private static Bitmap _backgroundImageTopRightSelected;
        private static Bitmap _backgroundImageMiddleLeftSelected;
        private static Bitmap _backgroundImageMiddleCenterSelected;
        private static Bitmap _backgroundImageMiddleRightSelected;
        private static Bitmap _backgroundImageBottomLeftSelected;
        private static Bitmap _backgroundImageBottomCenterSelected;
        private static Bitmap _backgroundImageBottomRightSelected;
        private static Bitmap _backgroundImageTopLeftRunning;
        private static Bitmap _backgroundImageTopCenterRunning;
        private static Bitmap _backgroundImageTopRightRunning;
        private static Bitmap _backgroundImageMiddleLeftRunning;
        private static Bitmap _backgroundImageMiddleCenterRunning;
        private static Bitmap _backgroundImageMiddleRightRunning;
        private static Bitmap _backgroundImageBottomLeftRunning;
        private static Bitmap _backgroundImageBottomCenterRunning;
        private static Bitmap _backgroundImageBottomRightRunning;
        private static Bitmap _backgroundImageTopLeftSucceededTrue;
        private static Bitmap _backgroundImageTopCenterSucceededTrue;
        private static Bitmap _backgroundImageTopRightSucceededTrue;
        private static Bitmap _backgroundImageMiddleLeftSucceededTrue;
        private static Bitmap _backgroundImageMiddleCenterSucceededTrue;
        private static Bitmap _backgroundImageMiddleRightSucceededTrue;
        private static Bitmap _backgroundImageBottomLeftSucceededTrue;
        private static Bitmap _backgroundImageBottomCenterSucceededTrue;
        private static Bitmap _backgroundImageBottomRightSucceededTrue;
        private static Bitmap _backgroundImageTopLeftSucceededFalse;
        private static Bitmap _backgroundImageTopCenterSucceededFalse;
        private static Bitmap _backgroundImageTopRightSucceededFalse;
        private static Bitmap _backgroundImageMiddleLeftSucceededFalse;
        private static Bitmap _backgroundImageMiddleCenterSucceededFalse;
        private static Bitmap _backgroundImageMiddleRightSucceededFalse;
        private static Bitmap _backgroundImageBottomLeftSucceededFalse;
        private static Bitmap _backgroundImageBottomCenterSucceededFalse;
        private static Bitmap _backgroundImageBottomRightSucceededFalse;
        private static Bitmap _backgroundImageTopLeftFailed;
        private static Bitmap _backgroundImageTopCenterFailed;
        private static Bitmap _backgroundImageTopRightFailed;
        private static Bitmap _backgroundImageMiddleLeftFailed;
        private static Bitmap _backgroundImageMiddleCenterFailed;
        private static Bitmap _backgroundImageMiddleRightFailed;
        private static Bitmap _backgroundImageBottomLeftFailed;
        private static Bitmap _backgroundImageBottomCenterFailed;
        private static Bitmap _backgroundImageBottomRightFailed;
        private static Bitmap _backgroundImageTopLeftInactive;
        private static Bitmap _backgroundImageTopCenterInactive;
        private static Bitmap _backgroundImageTopRightInactive;
        private static Bitmap _backgroundImageMiddleLeftInactive;
        private static Bitmap _backgroundImageMiddleCenterInactive;
        private static Bitmap _backgroundImageMiddleRightInactive;
        private static Bitmap _backgroundImageBottomLeftInactive;
        private static Bitmap _backgroundImageBottomCenterInactive;
        private static Bitmap _backgroundImageBottomRightInactive;
        private Bitmap _backgroundImageTopLeftCurrent;
        private Bitmap _backgroundImageTopCenterCurrent;
        private Bitmap _backgroundImageTopRightCurrent;
        private Bitmap _backgroundImageMiddleLeftCurrent;
        private Bitmap _backgroundImageMiddleCenterCurrent;
        private Bitmap _backgroundImageMiddleRightCurrent;
        private Bitmap _backgroundImageBottomLeftCurrent;
        private Bitmap _backgroundImageBottomCenterCurrent;
        private Bitmap _backgroundImageBottomRightCurrent;
        /// <summary>
        /// Layout defaults in unzoomed pixels. Subclasses change them through the protected
        /// properties, and RefreshView reads them on each refresh.
        /// </summary>
        private ContentAlignment _titleAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        private int _titleVerticalOffset = 20;
        private int _titleHorizontalOffset;
        private int _taskExtraWidth = 15;
        private int _taskExtraHeight = 15;
        private int _socketSpacing = 10;
        private Size _socketControlSize = new Size(20, 20);
        private int _inputConnectionLineHorizontalOffset = -1;
        private int _inputConnectionLineVerticalOffset = 0;
        private int _outputConnectionLineHorizontalOffset = -1;
        private int _outputConnectionLineVerticalOffset = -3;
        private int _embeddedControlTopMargin;
        private int _embeddedControlBottomMargin;
        private int _embeddedControlLeftMargin;
        private int _embeddedControlRightMargin;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Holds the shared background lock, so disposal does not run while any control is
            // rebuilding its background. The auto-scroll timer is disposed along with the managed
            // components, and the static bitmaps are left for other instances.
            lock (BackgroundImageSyncObject)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                if (disposing && AutoScrollViewPortTimer != null)
                {
                    AutoScrollViewPortTimer.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uxCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.chainSelectedTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rechainSelectedTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unchainSelectedTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.uxCreateFunctionFromSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.selectFromHereUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectFromHereDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.runFromHereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxName = new System.Windows.Forms.Label();
            this.uxDoubleClickTimer = new System.Windows.Forms.Timer(this.components);
            this.uxFlashTimer = new System.Windows.Forms.Timer(this.components);
            this.uxToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.uxContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxContextMenuStrip
            // 
            this.uxContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxCutToolStripMenuItem,
            this.uxCopyToolStripMenuItem,
            this.uxPasteToolStripMenuItem,
            this.uxDeleteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.chainSelectedTasksToolStripMenuItem,
            this.rechainSelectedTasksToolStripMenuItem,
            this.unchainSelectedTasksToolStripMenuItem,
            this.toolStripMenuItem2,
            this.uxCreateFunctionFromSelectedToolStripMenuItem,
            this.toolStripMenuItem3,
            this.selectFromHereUpToolStripMenuItem,
            this.selectFromHereDownToolStripMenuItem,
            this.toolStripMenuItem4,
            this.runFromHereToolStripMenuItem});
            this.uxContextMenuStrip.Name = "uxContextMenuStrip";
            this.uxContextMenuStrip.Size = new System.Drawing.Size(269, 292);
            this.uxContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.uxContextMenuStrip_Opening);
            // 
            // uxCutToolStripMenuItem
            // 
            this.uxCutToolStripMenuItem.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.CutHS;
            this.uxCutToolStripMenuItem.Name = "uxCutToolStripMenuItem";
            this.uxCutToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.uxCutToolStripMenuItem.Text = "Cut";
            this.uxCutToolStripMenuItem.Click += new System.EventHandler(this.uxCutToolStripMenuItem_Click);
            // 
            // uxCopyToolStripMenuItem
            // 
            this.uxCopyToolStripMenuItem.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.CopyHS;
            this.uxCopyToolStripMenuItem.Name = "uxCopyToolStripMenuItem";
            this.uxCopyToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.uxCopyToolStripMenuItem.Text = "Copy";
            this.uxCopyToolStripMenuItem.Click += new System.EventHandler(this.uxCopyToolStripMenuItem_Click);
            // 
            // uxPasteToolStripMenuItem
            // 
            this.uxPasteToolStripMenuItem.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.PasteHS;
            this.uxPasteToolStripMenuItem.Name = "uxPasteToolStripMenuItem";
            this.uxPasteToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.uxPasteToolStripMenuItem.Text = "Paste";
            this.uxPasteToolStripMenuItem.Click += new System.EventHandler(this.uxPasteToolStripMenuItem_Click);
            // 
            // uxDeleteToolStripMenuItem
            // 
            this.uxDeleteToolStripMenuItem.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.DeleteHS;
            this.uxDeleteToolStripMenuItem.Name = "uxDeleteToolStripMenuItem";
            this.uxDeleteToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.uxDeleteToolStripMenuItem.Text = "Delete";
            this.uxDeleteToolStripMenuItem.Click += new System.EventHandler(this.uxDeleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(265, 6);
            // 
            // chainSelectedTasksToolStripMenuItem
            // 
            this.chainSelectedTasksToolStripMenuItem.Name = "chainSelectedTasksToolStripMenuItem";
            this.chainSelectedTasksToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.chainSelectedTasksToolStripMenuItem.Text = "Chain Selected Tasks";
            this.chainSelectedTasksToolStripMenuItem.Click += new System.EventHandler(this.chainSelectedTasksToolStripMenuItem_Click);
            // 
            // rechainSelectedTasksToolStripMenuItem
            // 
            this.rechainSelectedTasksToolStripMenuItem.Name = "rechainSelectedTasksToolStripMenuItem";
            this.rechainSelectedTasksToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.rechainSelectedTasksToolStripMenuItem.Text = "Rechain Selected Tasks";
            this.rechainSelectedTasksToolStripMenuItem.Click += new System.EventHandler(this.rechainSelectedTasksToolStripMenuItem_Click);
            // 
            // unchainSelectedTasksToolStripMenuItem
            // 
            this.unchainSelectedTasksToolStripMenuItem.Name = "unchainSelectedTasksToolStripMenuItem";
            this.unchainSelectedTasksToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.unchainSelectedTasksToolStripMenuItem.Text = "Unchain Selected Tasks";
            this.unchainSelectedTasksToolStripMenuItem.Click += new System.EventHandler(this.unchainSelectedTasksToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(265, 6);
            // 
            // uxCreateFunctionFromSelectedToolStripMenuItem
            // 
            this.uxCreateFunctionFromSelectedToolStripMenuItem.Name = "uxCreateFunctionFromSelectedToolStripMenuItem";
            this.uxCreateFunctionFromSelectedToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.uxCreateFunctionFromSelectedToolStripMenuItem.Text = "Create Function From Selected Tasks";
            this.uxCreateFunctionFromSelectedToolStripMenuItem.Click += new System.EventHandler(this.uxCreateFunctionFromSelectedToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(265, 6);
            // 
            // selectFromHereUpToolStripMenuItem
            // 
            this.selectFromHereUpToolStripMenuItem.Name = "selectFromHereUpToolStripMenuItem";
            this.selectFromHereUpToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectFromHereUpToolStripMenuItem.Text = "Select From Here Up";
            this.selectFromHereUpToolStripMenuItem.Click += new System.EventHandler(this.selectFromHereUpToolStripMenuItem_Click);
            // 
            // selectFromHereDownToolStripMenuItem
            // 
            this.selectFromHereDownToolStripMenuItem.Name = "selectFromHereDownToolStripMenuItem";
            this.selectFromHereDownToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.selectFromHereDownToolStripMenuItem.Text = "Select From Here Down";
            this.selectFromHereDownToolStripMenuItem.Click += new System.EventHandler(this.selectFromHereDownToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(265, 6);
            // 
            // runFromHereToolStripMenuItem
            // 
            this.runFromHereToolStripMenuItem.Name = "runFromHereToolStripMenuItem";
            this.runFromHereToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.runFromHereToolStripMenuItem.Text = "Run From Here";
            this.runFromHereToolStripMenuItem.Click += new System.EventHandler(this.runFromHereToolStripMenuItem_Click);
            // 
            // uxName
            // 
            this.uxName.AllowDrop = true;
            this.uxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.uxName.Location = new System.Drawing.Point(0, 0);
            this.uxName.Name = "uxName";
            this.uxName.Size = new System.Drawing.Size(105, 13);
            this.uxName.TabIndex = 1;
            this.uxName.Text = "label1";
            this.uxName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.uxName.DoubleClick += new System.EventHandler(this.uxName_DoubleClick);
            this.uxName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TaskControl_MouseMove);
            this.uxName.DragDrop += new System.Windows.Forms.DragEventHandler(this.TaskControl_DragDrop);
            this.uxName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TaskControl_MouseDown);
            this.uxName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TaskControl_MouseUp);
            this.uxName.DragEnter += new System.Windows.Forms.DragEventHandler(this.TaskControl_DragEnter);
            // 
            // uxDoubleClickTimer
            // 
            this.uxDoubleClickTimer.Tick += new System.EventHandler(this.uxDoubleClickTimer_Tick);
            // 
            // uxFlashTimer
            // 
            this.uxFlashTimer.Interval = 333;
            this.uxFlashTimer.Tick += new System.EventHandler(this.uxFlashTimer_Tick);
            // 
            // uxToolTip
            // 
            this.uxToolTip.AutoPopDelay = 8000;
            this.uxToolTip.InitialDelay = 500;
            this.uxToolTip.IsBalloon = true;
            this.uxToolTip.ReshowDelay = 100;
            this.uxToolTip.ShowAlways = true;
            this.uxToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this.uxToolTip.ToolTipTitle = "Task Run Error";
            // 
            // TaskControl
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ContextMenuStrip = this.uxContextMenuStrip;
            this.Controls.Add(this.uxName);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TaskControl";
            this.Size = new System.Drawing.Size(105, 76);
            this.Load += new System.EventHandler(this.TaskControl_Load);
            this.VisibleChanged += new System.EventHandler(this.TaskControl_VisibleChanged);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TaskControl_MouseMove);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TaskControl_DragDrop);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TaskControl_MouseClick);
            this.ParentChanged += new System.EventHandler(this.TaskControl_ParentChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TaskControl_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TaskControl_MouseUp);
            this.Move += new System.EventHandler(this.TaskControl_Move);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TaskControl_DragEnter);
            this.uxContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
