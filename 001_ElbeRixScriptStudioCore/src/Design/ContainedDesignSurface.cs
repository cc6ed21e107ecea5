/*
 * Shows one program snippet for editing: the control is moved and scaled inside its parent to pan
 * and zoom, holds a TaskControl per task and a ConnectionControl per link, and paints the grid,
 * the marquee and the link curves itself. RefreshView rebuilds every child control from
 * ProgramSnippet.Tasks, and switching snippets reaches it because the ProgramSnippet setter sets
 * ZoomFactor. Editing commands change the task model inside Program undo chains, naming methods of
 * this class such as AddTaskForUndo and SetTaskParent as undo or redo actions. Task controls
 * report drags, selection and requests through handlers wired in AddTask; the surface passes these
 * on as TasksSelected, TaskMoved and TaskAdded. A timer records the view position into a
 * back/forward history once the view stops moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Exceptions;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Navigation;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Tasks.UserFunctions;

namespace ElbeRix.ScriptStudio.Core.Design
{
    internal partial class ContainedDesignSurface : UserControl
    {
        // Fields...
        private Point _cursorPositionAtStartMouseOperation;
        /// <summary>
        /// Surface Location when a pan began; MouseMove adds the cursor's travel since then to this
        /// value, so small errors never build up between moves.
        /// </summary>
        private Point _locationAtStartScrolling;
        /// <summary>
        /// True from InitiatePan until MouseUp; while it is set, MouseMove drags the surface
        /// instead of drawing a marquee.
        /// </summary>
        private bool _currentlyScrolling = false;
        /// <summary>
        /// True from a plain left press until MouseUp; while it is set, OnPaint draws the marquee
        /// and no grid.
        /// </summary>
        private bool _currentlyMarqueeSelecting = false;
        private Pen _marqueePen;
        /// <summary>
        /// Link pens: 2 px for a normal link, 4 px for a link under the mouse or one marked
        /// Followed. OnPaint picks the hover pen first, so a followed link under the mouse shows as
        /// hovered.
        /// </summary>
        private Pen _connectionLinesPen = new Pen(SystemColors.ControlDarkDark, 2);
        private Pen _connectionLinesPenMouseOver = new Pen(Color.FromArgb(255, 161, 161), 4);
        private Pen _connectionLinesPenFollowed = new Pen(Color.FromArgb(138, 177, 137), 4);
        private Pen _gridLinesPen;
        private bool _gridLinesOn = true;
        /// <summary>
        /// The snippet on display. Its Location and ZoomFactor are kept in step with this control
        /// by the Move handler, so returning to a snippet restores its view.
        /// </summary>
        private ProgramSnippet _snippet;
        /// <summary>
        /// Set only while the ProgramSnippet setter applies the snippet's stored zoom and location,
        /// so the Move handler does not write half-applied values back into the snippet.
        /// </summary>
        private bool _aligningControlWithSnippetLocation;
        /// <summary>
        /// Scale of the view, clamped by the ZoomFactor setter to the range 0.1 to 1.0.
        /// </summary>
        private float _zoomFactor = 1.0f;
        /// <summary>
        /// Positions the view has rested at; after a recording, the top entry is the current view.
        /// </summary>
        private Stack<NavigationHistoryPosition> _navigationHistory = new Stack<NavigationHistoryPosition>();
        /// <summary>
        /// Positions stepped back over by NavigateBackward, replayed by NavigateForward; any newly
        /// recorded position clears it.
        /// </summary>
        private Stack<NavigationHistoryPosition> _navigationFuture = new Stack<NavigationHistoryPosition>();
        private Program _program;
        /// <summary>
        /// Null while the program's top-level snippet is shown; otherwise the container task whose
        /// child snippet is shown.
        /// </summary>
        private ContainerTaskCore _parentContainerTask;
        private bool _alteringTasksInSnippet;
        private IContainer components;
        private ContextMenuStrip uxContextMenuStrip;
        private ToolStripMenuItem uxPasteToolStripMenuItem;
        private System.Windows.Forms.Timer uxNavigationHistoryTimer;
        private System.Windows.Forms.Timer uxNotStolenTimer;



        // Properties...
        private Point CursorPositionAtStartMouseOperation
        {
            get { return _cursorPositionAtStartMouseOperation; }
            set { _cursorPositionAtStartMouseOperation = value; }
        }

        private Point LocationAtStartScrolling
        {
            get { return _locationAtStartScrolling; }
            set { _locationAtStartScrolling = value; }
        }

        private bool CurrentlyScrolling
        {
            get { return _currentlyScrolling; }
            set { _currentlyScrolling = value; }
        }

        private bool CurrentlyMarqueeSelecting
        {
            get { return _currentlyMarqueeSelecting; }
            set { _currentlyMarqueeSelecting = value; }
        }

        /// <summary>
        /// Created on first use with the BackColor of that moment; a later BackColor change leaves
        /// the checkerboard pen as it was.
        /// </summary>
        private Pen MarqueePen
        {
            get
            {
                if (_marqueePen == null)
                {
                    _marqueePen = new Pen(new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Black, this.BackColor));
                }

                return _marqueePen;
            }
        }

        private Pen ConnectionLinesPen
        {
            get { return _connectionLinesPen; }
            set { _connectionLinesPen = value; }
        }

        private Pen ConnectionLinesPenMouseOver
        {
            get { return _connectionLinesPenMouseOver; }
            set { _connectionLinesPenMouseOver = value; }
        }

        private Pen ConnectionLinesPenFollowed
        {
            get { return _connectionLinesPenFollowed; }
            set { _connectionLinesPenFollowed = value; }
        }

        /// <summary>
        /// Like MarqueePen, built once from Globals.GridLinesColor and the BackColor at first use.
        /// </summary>
        private Pen GridLinesPen
        {
            get
            {
                if (_gridLinesPen == null)
                {
                    _gridLinesPen = new Pen(new HatchBrush(HatchStyle.Percent20, Globals.GridLinesColor, this.BackColor));
                }

                return _gridLinesPen;
            }
        }

        internal bool GridLinesOn
        {
            get { return _gridLinesOn; }
            set { _gridLinesOn = value; }
        }

        /// <summary>
        /// The rectangle between the press point and the current cursor, both in client
        /// coordinates. Sorting the corners keeps the width and height non-negative when dragging
        /// up or left: a press at (100,80) and cursor at (40,120) give (40,80) with size 60 by 40.
        /// </summary>
        internal Rectangle MarqueeRectangle
        {
            get
            {
                var p1 = this.PointToClient(this.CursorPositionAtStartMouseOperation);
                var p2 = this.PointToClient(Cursor.Position);

                var left = p1.X < p2.X ? p1.X : p2.X;
                var right = p1.X > p2.X ? p1.X : p2.X;
                var top = p1.Y < p2.Y ? p1.Y : p2.Y;
                var bottom = p1.Y > p2.Y ? p1.Y : p2.Y;

                Rectangle marqueeRectangle = new Rectangle(left, top, right - left, bottom - top);
                return marqueeRectangle;
            }
        }

        /// <summary>
        /// Evaluated lazily over Controls, so a caller must not add or remove controls while
        /// enumerating it; callers that change the collection first copy SelectedControls or build
        /// their own list.
        /// </summary>
        internal IEnumerable<TaskControl> TaskControls
        {
            get
            {
                foreach (Control c in this.Controls)
                {
                    var taskControl = c as TaskControl;
                    if (taskControl != null)
                    {
                        yield return taskControl;
                    }
                }
            }
        }

        /// <summary>
        /// Setting zoom keeps the same model point in the centre of the viewport. The old centre is
        /// divided by the old zoom, the value is clamped to 0.1 to 1.0, the controls are rebuilt,
        /// and the surface is moved so that point times the new zoom sits at the viewport centre.
        /// </summary>
        internal float ZoomFactor
        {
            get { return _zoomFactor; }
            set
            {
                Rectangle originalViewportBounds = this.ViewportBounds;
                // Width/2 and Height/2 are integer divisions done before the cast. Example: Left
                // -200, Top 0, parent 400 by 300, zoom 1.0 give centre (400,150); at zoom 0.5 the
                // lines below set Left = -(400*0.5 - 200) = 0 and Top = -(150*0.5 - 150) = 75.
                PointF centerOfViewportUnzoomed = new PointF((float)(originalViewportBounds.Left + originalViewportBounds.Width / 2) / _zoomFactor, (float)(originalViewportBounds.Top + originalViewportBounds.Height / 2) / _zoomFactor);
                _zoomFactor = value;
                
                if (_zoomFactor > 1.0f)
                {
                    _zoomFactor = 1.0f;
                }

                if (_zoomFactor < 0.1f)
                {
                    _zoomFactor = 0.1f;
                }

                // RefreshView clears and re-adds every task and link control, so any caller that
                // sets ZoomFactor, including the ProgramSnippet setter, gets a full rebuild.
                this.RefreshView();

                this.Left = (-1 * (int)(centerOfViewportUnzoomed.X * _zoomFactor - this.ViewportBounds.Width / 2));
                this.Top = (-1 * (int)(centerOfViewportUnzoomed.Y * _zoomFactor - this.ViewportBounds.Height / 2));
            
                if (this.ZoomFactorChanged != null)
                {
                    this.ZoomFactorChanged(this, new EventArgs());
                }

                this.AdjustSurfaceSize(false);
            }
        }

        /// <summary>
        /// Setting a snippet clears the selection, then applies the snippet's stored zoom and
        /// location. Because ZoomFactor calls RefreshView, this also rebuilds the controls for the
        /// new snippet before ProgramSnippetChanged is raised.
        /// </summary>
        internal ProgramSnippet ProgramSnippet
        {
            get { return _snippet; }
            private set
            {
                this.DeselectAll();
                _snippet = value;

                try
                {
                    // The flag is cleared in finally so a failure while applying zoom or location
                    // cannot leave the Move handler ignoring every later move.
                    this.AligningControlWithSnippetLocation = true;

                    this.ZoomFactor = _snippet.ZoomFactor;
                    this.Location = _snippet.Location;
                }
                finally
                {
                    this.AligningControlWithSnippetLocation = false;
                }

                if (this.ProgramSnippetChanged != null)
                {
                    this.ProgramSnippetChanged(this, new EventArgs());
                }
            }
        }

        private bool AligningControlWithSnippetLocation
        {
            get { return _aligningControlWithSnippetLocation; }
            set { _aligningControlWithSnippetLocation = value; }
        }

        /// <summary>
        /// Null when the parent is not a DesignSurface, as while the control is not yet placed.
        /// </summary>
        private DesignSurface DesignSurface { get { return this.Parent as DesignSurface; } }

        /// <summary>
        /// Swaps the ProgramStarted and ProgramStopped subscriptions from the old program to the
        /// new one, so only the current program's start and stop reach this surface's events, and
        /// shows the new program's top-level snippet.
        /// </summary>
        internal Program Program
        {
            get { return _program; }
            set
            {
                if (_program != null)
                {
                    _program.ProgramStarted -= Program_ProgramStarted;
                    _program.ProgramStopped -= Program_ProgramStopped;
                }

                _program = value;
                this.ProgramSnippet = _program.ProgramSnippet;

                if (_program != null)
                {
                    _program.ProgramStarted += Program_ProgramStarted;
                    _program.ProgramStopped += Program_ProgramStopped;
                }
            }
        }

        /// <summary>
        /// Choosing a container task shows its child snippet; null returns to the program's
        /// top-level snippet. Both go through the ProgramSnippet setter, so the view switches and
        /// is rebuilt.
        /// </summary>
        internal ContainerTaskCore ParentContainerTask
        {
            get { return _parentContainerTask; }
            set
            {
                _parentContainerTask = value;

                if (_parentContainerTask == null)
                {
                    this.ProgramSnippet = this.Program.ProgramSnippet;
                }
                else
                {
                    this.ProgramSnippet = (ProgramSnippet)_parentContainerTask.ChildSnippet;
                }
            }
        }

        private bool AlteringTasksInSnippet
        {
            get { return _alteringTasksInSnippet; }
            set { _alteringTasksInSnippet = value; }
        }

        /// <summary>
        /// Builds a new list on each call, so the result is a snapshot that a caller can keep while
        /// changing selection or removing controls.
        /// </summary>
        internal List<TaskControl> SelectedControls
        {
            get
            {
                var taskControls = new List<TaskControl>();

                foreach (Control c in this.Controls)
                {
                    var taskControl = c as TaskControl;
                    if (taskControl != null && taskControl.Selected)
                    {
                        taskControls.Add(taskControl);
                    }
                }

                return taskControls;
            }
        }

        internal System.Collections.IEnumerable ConnectionControls
        {
            get
            {
                var connectionControls = new List<Control>();

                foreach (Control c in this.Controls)
                {
                    if (c is ConnectionControl)
                    {
                        connectionControls.Add(c);
                    }
                }

                return connectionControls;
            }
        }

        /// <summary>
        /// The part of this surface that the parent shows, in this control's own coordinates. With
        /// Left -300, Top -200 and a parent of 800 by 600, it is (300,200) sized 800 by 600.
        /// </summary>
        internal Rectangle ViewportBounds
        {
            get
            {
                Rectangle rectangle = new Rectangle(-this.Left, -this.Top, this.Parent.Width, this.Parent.Height);
                return rectangle;
            }
        }

        private Stack<NavigationHistoryPosition> NavigationHistory
        {
            get { return _navigationHistory; }
        }

        private Stack<NavigationHistoryPosition> NavigationFuture
        {
            get { return _navigationFuture; }
        }

        /// <summary>
        /// Passes straight through to Program, so it needs Program to be set.
        /// </summary>
        internal string[] CommandlineArguments
        {
            get { return this.Program.CommandlineArguments; }
            set { this.Program.CommandlineArguments = value; }
        }

        // Event handlers...
        internal event EventHandler ZoomFactorChanged;
        /// <summary>
        /// Raised with the tasks a gesture selected; for a marquee that is only the newly selected
        /// tasks, while most other callers send the whole current selection.
        /// </summary>
        internal event TaskControlsSelectedEventHandler TasksSelected;
        internal event TaskEventHandler TaskAdded;
        /// <summary>
        /// Raised once for every move step of a dragged task, carrying only the task being dragged,
        /// not the others that move with it.
        /// </summary>
        internal event TaskEventHandler TaskMoved;
        internal event EventHandler ProgramSnippetChanged;
        internal event EventHandler ProgramStarted;
        internal event EventHandler ProgramStopped;

        // Constructors and load handler...
        public ContainedDesignSurface()
        {
            InitializeComponent();
            this.CommonConstructor();
        }

        /// <summary>
        /// Setting ProgramSnippet here applies the snippet's zoom, and ZoomFactor reads
        /// ViewportBounds from Parent.
        /// </summary>
        internal ContainedDesignSurface(ProgramSnippet snippet)
        {
            InitializeComponent();
            this.CommonConstructor();
            this.ProgramSnippet = snippet;
        }

        private void CommonConstructor()
        {
        }

        // Control event handlers...
        private void ContainedDesignSurface_MouseDown(object sender, MouseEventArgs e)
        {
            // GetKeyState reports the Space key at the time of the message; the high bit (0x8000)
            // is set while the key is down.
            short spaceKeyState = User32.GetKeyState((int)Keys.Space);
            bool spaceKeyDown = (spaceKeyState & 0x8000) != 0;

            // && binds tighter than ||, so a pan starts for Space plus left button, or for the
            // middle button alone.
            if (spaceKeyDown && e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
            {
                this.InitiatePan();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // The press point is kept in screen coordinates so MarqueeRectangle can still
                // convert it after the surface moves. Capture keeps MouseMove and MouseUp coming
                // while the cursor leaves the control.
                this.CursorPositionAtStartMouseOperation = Cursor.Position;
                this.Capture = true;
                this.CurrentlyMarqueeSelecting = true;
            }
        }

        private void ContainedDesignSurface_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.CurrentlyScrolling)
            {
                // Offset is press minus current cursor, so the surface follows the cursor. Press
                // (500,300), start Location (-100,-50), cursor now (520,290): offset (-20,10), new
                // Location (-80,-60).
                Point offset = new Point();
                offset.X = this.CursorPositionAtStartMouseOperation.X - Cursor.Position.X;
                offset.Y = this.CursorPositionAtStartMouseOperation.Y - Cursor.Position.Y;

                this.Location = new Point(this.LocationAtStartScrolling.X - offset.X, this.LocationAtStartScrolling.Y - offset.Y);
                this.AdjustSurfaceSize(false);
            }
            else if (this.CurrentlyMarqueeSelecting)
            {
                // Only repaints; the marquee itself is drawn by OnPaint from the live cursor
                // position.
                this.Invalidate(false);
            }
        }

        /// <summary>
        /// Ends any pan or marquee. A marquee selects every task whose bounds meet it: plain
        /// replaces the selection, Shift adds to it, Ctrl flips each touched task.
        /// </summary>
        private void ContainedDesignSurface_MouseUp(object sender, MouseEventArgs e)
        {
            this.Capture = false;

            if (this.CurrentlyMarqueeSelecting)
            {
                // Without Shift or Ctrl the marquee starts a new selection...
                if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift && (Control.ModifierKeys & Keys.Control) != Keys.Control)
                {
                    foreach (TaskControl taskControl in this.TaskControls)
                    {
                        if (taskControl.Selected)
                        {
                            taskControl.Selected = false;
                        }
                    }
                }

                Rectangle marqueeRectangle = this.MarqueeRectangle;
                List<TaskControl> newlySelectedControls = new List<TaskControl>();

                foreach (TaskControl taskControl in this.TaskControls)
                {
                    if (marqueeRectangle.IntersectsWith(new Rectangle(taskControl.Location, taskControl.Size)))
                    {
                        if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                        {
                            taskControl.Selected = !taskControl.Selected;
                        }
                        else
                        {
                            // Only tasks that were unselected before go into the event list, so
                            // TasksSelected reports what this marquee added; in Ctrl mode the list
                            // stays empty.
                            if (!taskControl.Selected)
                            {
                                newlySelectedControls.Add(taskControl);
                            }

                            taskControl.Selected = true;
                        }
                    }
                }

                if (this.TasksSelected != null)
                {
                    TaskControlsSelectedEventArgs tse = new TaskControlsSelectedEventArgs(newlySelectedControls);
                    this.TasksSelected(this, tse);
                }
            }

            // Both flags are cleared on every button release, even after a right or middle click,
            // and the final Invalidate removes the drawn marquee.
            this.CurrentlyScrolling = false;
            this.CurrentlyMarqueeSelecting = false;
            this.Invalidate(false);
        }

        private void ContainedDesignSurface_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Accepts a drop only when the source offers exactly Copy and the program is not running.
        /// The payload must be either a Type implementing ITaskImplementation, found by interface
        /// name, or a UserFunction.
        /// </summary>
        private void ContainedDesignSurface_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (e.AllowedEffect == DragDropEffects.Copy && !this.Program.IsRunning)
            {
                Type taskType = e.Data.GetData("System.RuntimeType") as Type;
                UserFunction userFunction = e.Data.GetData(typeof(UserFunction).FullName) as UserFunction;

                if (taskType != null)
                {
                    Type taskInterface = taskType.GetInterface(typeof(ITaskImplementation).Name);
                    if (taskInterface != null)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
                else if (userFunction != null)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Adds the dropped task type or user function as a new task at the drop point, inside one
        /// "Add Object" undo chain closed in finally even if adding fails.
        /// </summary>
        private void ContainedDesignSurface_DragDrop(object sender, DragEventArgs e)
        {
            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                try
                {
                    this.Program.BeginUndoChain("Add Object");

                    Type taskType = e.Data.GetData("System.RuntimeType") as Type;
                    UserFunction userFunction = e.Data.GetData(typeof(UserFunction).FullName) as UserFunction;
                    TaskControl taskControl = null;

                    if (taskType != null)
                    {
                        Type taskInterface = taskType.GetInterface(typeof(ITaskImplementation).Name);
                        if (taskInterface != null)
                        {
                            e.Effect = DragDropEffects.Copy;
                            Point dropPoint = this.PointToClient(new Point(e.X, e.Y));
                            // AddNewTask returns null when the new task would create a circular
                            // reference, in which case nothing below is done.
                            taskControl = this.AddNewTask(taskType, dropPoint);
                        }
                    }
                    else if (userFunction != null)
                    {
                        // A dropped user function becomes a UserFunctionTask in the displayed
                        // snippet, named after the function. The drop point is converted to
                        // unzoomed model coordinates: (300,200) at zoom 0.5 becomes (600,400).
                        ContainerTaskCore containerTask = new UserFunctionTask(new UserFunctionTaskImplementation(), this.ProgramSnippet, userFunction);
                        Point dropPoint = this.PointToClient(new Point(e.X, e.Y));
                        PointF dropPointUnzoomed = new PointF(dropPoint.X / this.ZoomFactor, dropPoint.Y / this.ZoomFactor);
                        containerTask.LocationUnzoomed = dropPointUnzoomed;
                        containerTask.TaskInstanceName = userFunction.Name;
                        taskControl = this.AddNewTask(containerTask);
                    }

                    if (taskControl != null)
                    {
                        // If the task was dropped onto a connection, insert it into that connection...
                        if (taskControl.InputControls.Count > 0 && taskControl.OutputControls.Count > 0)
                        {
                            List<ConnectionControl> intersectingConnections = new List<ConnectionControl>();
                            foreach (ConnectionControl connectionControl in this.ConnectionControls)
                            {
                                bool intersects = new Rectangle(connectionControl.Location, connectionControl.Size).IntersectsWith(new Rectangle(taskControl.Location, taskControl.Size));
                                if (intersects)
                                {
                                    intersectingConnections.Add(connectionControl);
                                }
                            }

                            if (intersectingConnections.Count > 0)
                            {
                                ConnectionControl connectionControl = intersectingConnections[0];
                                IInput input = connectionControl.Connection.Input;
                                IOutput output = connectionControl.Connection.Output;
                                // The old link A to B is replaced by A to the new task's first
                                // input and the new task's first output to B. Connection takes the
                                // input first and the output second.
                                connectionControl.Connection.Disconnect();

                                IConnection newConnection = new Connection(taskControl.InputControls[0].Input, output);
                                this.AddConnectionControl(newConnection);
                                newConnection = new Connection(input, taskControl.OutputControls[0].Output);
                                this.AddConnectionControl(newConnection);
                            }
                        }

                        // The new task ends up as the only selection and takes focus.
                        this.DeselectAll();
                        taskControl.Selected = true;
                        taskControl.Focus();
                    }
                }
                finally
                {
                    this.Program.EndUndoChain("Add Object");
                }
            }
        }

        /// <summary>
        /// Clears the selection on a click on empty surface, unless a marquee or pan is still
        /// flagged as running.
        /// </summary>
        private void ContainedDesignSurface_Click(object sender, EventArgs e)
        {
            if (!this.CurrentlyMarqueeSelecting && !this.CurrentlyScrolling)
            {
                foreach (TaskControl taskControl in this.TaskControls)
                {
                    taskControl.Selected = false;
                }
            }
        }

        /// <summary>
        /// Keeps the snippet's stored view in step with every move, except while the ProgramSnippet
        /// setter is itself applying that stored view.
        /// </summary>
        private void ContainedDesignSurface_Move(object sender, EventArgs e)
        {
            if (this.ProgramSnippet != null && !this.AligningControlWithSnippetLocation)
            {
                this.ProgramSnippet.Location = this.Location;
                this.ProgramSnippet.ZoomFactor = this.ZoomFactor;
            }

            // Restart the timer so only a position held for a while is recorded in the history...
            this.uxNavigationHistoryTimer.Stop();
            // Restarting the 1500 ms timer on every move means only a position held that long is
            // pushed onto the history; a pan produces one entry, not one per step.
            this.uxNavigationHistoryTimer.Start();
        }

        /// <summary>
        /// Undoes the ten subscriptions made in AddTask whenever a task control leaves Controls,
        /// including the Controls.Clear in RefreshView, so discarded controls no longer call into
        /// this surface.
        /// </summary>
        private void ContainedDesignSurface_ControlRemoved(object sender, ControlEventArgs e)
        {
            TaskControl control = e.Control as TaskControl;
            if (control != null)
            {
                control.SelectedTaskMoved -= this.TaskControl_SelectedTaskMove;
                control.TaskSelected -= this.TaskControl_TaskSelected;
                control.TaskSelectedIndividually -= this.TaskControl_TaskSelectedIndividually;
                control.ConnectionCreated -= this.TaskControl_ConnectionCreated;
                control.CreateUserDefinedFunctionRequested -= this.TaskControl_CreateUserDefinedFunctionRequested;
                control.SelectFromHereUpRequested -= this.TaskControl_SelectFromHereUpRequested;
                control.SelectFromHereDownRequested -= this.TaskControl_SelectFromHereDownRequested;
                control.RunFromHereRequested -= this.TaskControl_RunFromHereRequested;
                control.CreateVariableRequested -= this.TaskControl_CreateVariableRequested;
                control.AutoScrollViewPortRequested -= this.TaskControl_AutoScrollViewPortRequested;
            }
        }

        /// <summary>
        /// The dragged control moves itself; this shifts every other selected task by the same
        /// offset so a group keeps its shape.
        /// </summary>
        private void TaskControl_SelectedTaskMove(TaskControl sender, TaskMovedEventArgs e)
        {
            // Move all the other selected controls along with the one being dragged...
            foreach (TaskControl taskControl in this.TaskControls)
            {
                if (taskControl.Selected && taskControl != sender)
                {
                    taskControl.Left = taskControl.Left + e.Offset.X;
                    taskControl.Top = taskControl.Top + e.Offset.Y;
                }
            }

            if (this.TaskMoved != null)
            {
                TaskEventArgs te = new TaskEventArgs(sender.TaskCore);
                this.TaskMoved(this, te);
            }

            // Links are painted by this surface, so it repaints to redraw them between the moved
            // tasks.
            this.Invalidate(false);
        }

        private void TaskControl_TaskSelected(object sender, EventArgs e)
        {
            if (this.TasksSelected != null)
            {
                TaskControlsSelectedEventArgs tse = new TaskControlsSelectedEventArgs(this.SelectedControls);
                this.TasksSelected(this, tse);
            }
        }

        /// <summary>
        /// A task chosen on its own deselects all the others, and TasksSelected reports just that
        /// task.
        /// </summary>
        private void TaskControl_TaskSelectedIndividually(object sender, EventArgs e)
        {
            foreach (TaskControl taskControl in this.TaskControls)
            {
                if (taskControl != sender && taskControl.Selected)
                {
                    taskControl.Selected = false;
                }
            }

            if (this.TasksSelected != null)
            {
                List<TaskControl> tasks = new List<TaskControl>();
                tasks.Add(sender as TaskControl);
                TaskControlsSelectedEventArgs tse = new TaskControlsSelectedEventArgs(tasks);
                this.TasksSelected(this, tse);
            }
        }

        private void TaskControl_ConnectionCreated(object sender, ConnectionCreatedEventArgs e)
        {
            this.AddConnectionControl(e.Connection);
        }

        private void TaskControl_CreateUserDefinedFunctionRequested(object sender, EventArgs e)
        {
            this.CreateUserDefinedFunctionFromSelectedTasks();
        }

        private void TaskControl_SelectFromHereDownRequested(object sender, EventArgs e)
        {
            this.SelectFromTaskDown((TaskControl)sender);
        }

        private void TaskControl_SelectFromHereUpRequested(object sender, EventArgs e)
        {
            this.SelectFromTaskUp((TaskControl)sender);
        }

        private void TaskControl_RunFromHereRequested(object sender, EventArgs e)
        {
            TaskControl taskControl = sender as TaskControl;
            // Runs through DesignSurface.Program, the parent's program, starting at this task.
            this.DesignSurface.Program.RunFromTask(taskControl.TaskCore);
        }

        /// <summary>
        /// Returns whatever VariableUtility.AddVariable returns for the variable added to the
        /// displayed snippet.
        /// </summary>
        private bool TaskControl_CreateVariableRequested(object sender, VariableEventArgs e)
        {
            return VariableUtility.AddVariable(this.ProgramSnippet, e.VariableName, e.DataType);
        }

        private void TaskControl_AutoScrollViewPortRequested(object sender, AutoScrollViewPortEventArgs e)
        {
            // Shifts the view by the requested amount, for example while a task is dragged near an
            // edge.
            this.Location = new Point(this.Location.X + e.X, this.Location.Y + e.Y);
            this.AdjustSurfaceSize(false);
        }

        private void uxPasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Paste();
        }

        /// <summary>
        /// Link curves are painted by this surface, so hovering repaints the link's area grown by
        /// 20 px on each side to cover the wider 4 px hover pen and the curve.
        /// </summary>
        private void ConnectionControl_MouseEnterOrLeave(object sender, EventArgs e)
        {
            Control control = sender as Control;
            Rectangle invalidRectangle = control.RectangleToScreen(control.ClientRectangle);
            invalidRectangle = this.RectangleToClient(invalidRectangle);
            invalidRectangle.Inflate(20, 20);
            this.Invalidate(invalidRectangle, false);
        }

        private void ConnectionControl_FollowedChanged(object sender, EventArgs e)
        {
            ConnectionControl connectionControl = sender as ConnectionControl;
            connectionControl.Invalidate();
        }

        /// <summary>
        /// Detaches the four handlers added in AddConnectionControl once the link is broken.
        /// </summary>
        private void ConnectionControl_Disconnected(object sender, EventArgs e)
        {
            ConnectionControl connectionControl = sender as ConnectionControl;
            connectionControl.MouseEnter -= this.ConnectionControl_MouseEnterOrLeave;
            connectionControl.MouseLeave -= this.ConnectionControl_MouseEnterOrLeave;
            connectionControl.FollowedChanged -= this.ConnectionControl_FollowedChanged;
            connectionControl.Disconnected -= this.ConnectionControl_Disconnected;
        }

        /// <summary>
        /// Forwards the program's start and stop, with the program as sender, to the host.
        /// </summary>
        private void Program_ProgramStarted(object sender, EventArgs e)
        {
            if (this.ProgramStarted != null)
            {
                this.ProgramStarted(sender, e);
            }
        }

        private void Program_ProgramStopped(object sender, EventArgs e)
        {
            if (this.ProgramStopped != null)
            {
                this.ProgramStopped(sender, e);
            }
        }

        private void ContainedDesignSurface_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stopping first makes each start of the timer run the check once.
        /// </summary>
        private void uxNotStolenTimer_Tick(object sender, EventArgs e)
        {
            this.uxNotStolenTimer.Stop();
            this.EnsureNotStolen();
        }

        // Overrides...
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Grid lines are skipped while a marquee is drawn.
            if (this.CurrentlyMarqueeSelecting)
            {
                e.Graphics.DrawRectangle(this.MarqueePen, this.MarqueeRectangle);
            }
            else if (this.GridLinesOn)
            {
                // Vertical grid lines...
                int x = this.Left;
                // x steps by one until it is a multiple of the grid spacing, then by whole
                // spacings. DivRem gives a negative remainder for negative x, so with a spacing of
                // 20, x = -45 steps up to -40 and draws there. Lines run one spacing past each
                // clip edge.
                while (x < e.ClipRectangle.Right + Globals.GridSpacingInPixels)
                {
                    int remainder;
                    Math.DivRem(x, Globals.GridSpacingInPixels, out remainder);

                    if (remainder != 0)
                    {
                        x++;
                    }
                    else
                    {
                        if (x > e.ClipRectangle.Left - Globals.GridSpacingInPixels)
                        {
                            Point lineStart = new Point(x, e.ClipRectangle.Top - Globals.GridSpacingInPixels);
                            Point lineEnd = new Point(x, e.ClipRectangle.Bottom + Globals.GridSpacingInPixels);
                            e.Graphics.DrawLine(this.GridLinesPen, lineStart, lineEnd);
                        }

                        x += Globals.GridSpacingInPixels;
                    }
                }

                // Horizontal grid lines...
                int y = this.Top;
                // The same stepping as the vertical lines, on y from Top.
                while (y < e.ClipRectangle.Bottom + Globals.GridSpacingInPixels)
                {
                    int remainder;
                    Math.DivRem(y, Globals.GridSpacingInPixels, out remainder);

                    if (remainder != 0)
                    {
                        y++;
                    }
                    else
                    {
                        if (y > e.ClipRectangle.Top - Globals.GridSpacingInPixels)
                        {
                            Point lineStart = new Point(e.ClipRectangle.Left - Globals.GridSpacingInPixels, y);
                            Point lineEnd = new Point(e.ClipRectangle.Right + Globals.GridSpacingInPixels, y);
                            e.Graphics.DrawLine(this.GridLinesPen, lineStart, lineEnd);
                        }

                        y += Globals.GridSpacingInPixels;
                    }
                }
            }

            // Paint the connection lines...
            foreach (Control c in this.Controls)
            {
                ConnectionControl connectionControl = c as ConnectionControl;
                if (connectionControl != null)
                {
                    // Link bounds are taken through screen coordinates to get them in this
                    // surface's client space, so only links meeting the clip rectangle are drawn.
                    Rectangle screenBounds = connectionControl.RectangleToScreen(connectionControl.ClientRectangle);
                    Rectangle clientBounds = this.RectangleToClient(screenBounds);

                    if (e.ClipRectangle.IntersectsWith(clientBounds))
                    {
                        // The path is built fresh for each paint and disposed once drawn.
                        GraphicsPath path = connectionControl.GetDesignSurfaceBezierPath();

                        if (connectionControl.IsMouseOver)
                        {
                            e.Graphics.DrawPath(this.ConnectionLinesPenMouseOver, path);
                        }
                        else if (!connectionControl.Connection.Followed)
                        {
                            e.Graphics.DrawPath(this.ConnectionLinesPen, path);
                        }
                        else
                        {
                            e.Graphics.DrawPath(this.ConnectionLinesPenFollowed, path);
                        }

                        path.Dispose();
                    }
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel notch direction moves zoom by 0.1; Math.Sign makes the step size the same
            // for any Delta, and the setter clamps the result to 0.1 to 1.0.
            this.ZoomFactor = (float)(this.ZoomFactor + 0.1 * Math.Sign(e.Delta));
            this.Focus();
        }

        // Public methods...
        internal void Copy()
        {
            // Copy the selected controls...
            List<TaskCore> tasks = new List<TaskCore>();

            foreach (TaskControl t in this.SelectedControls)
            {
                // We paste a clone of this task core
                tasks.Add(t.TaskCore.Clone());
            }

            ClipboardData data = new ClipboardData(tasks);
            DataFormats.Format format = DataFormats.GetFormat(typeof(ClipboardData).FullName);
            IDataObject dataObject = new DataObject();
            dataObject.SetData(format.Name, false, data);
            Clipboard.SetDataObject(dataObject, false);
        }

        /// <summary>
        /// Copy comes first so the tasks are on the clipboard before Delete removes them.
        /// </summary>
        internal void Cut()
        {
            this.Copy();
            this.Delete();
        }

        /// <summary>
        /// Refuses while the program runs. Each selected task has its handlers removed, its links
        /// cleared, an undo item recorded and then its Delete called, all in one "Delete Multiple
        /// Tasks" undo chain.
        /// </summary>
        internal void Delete()
        {
            if (!this.Program.IsRunning)
            {
                // Add all selected controls to a list to help with iteration while deleting...
                List<TaskControl> controlsToBeDeleted = new List<TaskControl>();
                foreach (TaskControl control in this.SelectedControls)
                {
                    controlsToBeDeleted.Add(control);
                }

                // Go through all the selected controls and call delete on each one...
                string undoDescription;
                try
                {
                    this.Program.BeginUndoChain("Delete Multiple Tasks");
                    foreach (TaskControl control in controlsToBeDeleted)
                    {
                        control.SelectedTaskMoved -= this.TaskControl_SelectedTaskMove;
                        control.TaskSelected -= this.TaskControl_TaskSelected;
                        control.TaskSelectedIndividually -= this.TaskControl_TaskSelectedIndividually;
                        control.ConnectionCreated -= this.TaskControl_ConnectionCreated;
                        control.CreateUserDefinedFunctionRequested -= this.TaskControl_CreateUserDefinedFunctionRequested;
                        control.SelectFromHereUpRequested -= this.TaskControl_SelectFromHereUpRequested;
                        control.SelectFromHereDownRequested -= this.TaskControl_SelectFromHereDownRequested;
                        control.RunFromHereRequested -= this.TaskControl_RunFromHereRequested;
                        control.CreateVariableRequested -= this.TaskControl_CreateVariableRequested;
                        control.AutoScrollViewPortRequested -= this.TaskControl_AutoScrollViewPortRequested;

                        undoDescription = string.Format("Delete Task '{0}'", control.TaskCore.TaskInstanceName);
                        // The links are removed, and recorded, before the task: Undo then re-adds
                        // the task before its links, and Redo removes the links before the task's
                        // own Delete, which finds none left to remove again.
                        control.TaskCore.ClearConnections();
                        // Undo calls AddTaskForUndo on this surface with the task and its own
                        // parent snippet; redo calls the task's Delete.
                        this.ProgramSnippet.AddUndoItem(undoDescription, this, "AddTaskForUndo", new object[] { control.TaskCore, control.TaskCore.ParentSnippet }, control.TaskCore, "Delete", null);
                        control.TaskCore.Delete();
                    }
                }
                finally
                {
                    this.Program.EndUndoChain("Delete Multiple Tasks");
                }
            }
            else
            {
                MessageBox.Show("You cannot delete tasks while the script is running", "Delete Task Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds the clipboard tasks to the displayed snippet as one undo chain, with links cleared,
        /// fresh IDs, and positions offset by Globals.PasteOffset, then selects them.
        /// </summary>
        internal void Paste()
        {
            ClipboardData data = null;
            IDataObject dataObject = Clipboard.GetDataObject();
            // Mono's clipboard gives no data object at all when nothing was copied.
            if (dataObject == null)
            {
                return;
            }
            string[] formats = dataObject.GetFormats();

            // An empty format list means nothing was copied; GetData then returns null for any
            // clipboard content that is not ClipboardData, and nothing is pasted.
            if (formats.Length > 0)
            {
                object o = dataObject.GetData(typeof(ClipboardData).FullName);
                data = o as ClipboardData;
            }
            else
            {
                return;
            }

            if (data != null)
            {
                try
                {
                    this.Program.BeginUndoChain("Paste Task(s)");
                    this.SuspendLayout();

                    // Attempt to paste the task into the current snippet...
                    List<TaskCore> tasks = data.Tasks;
                    List<PointF> originalLocations = new List<PointF>();
                    
                    // Links are cleared first since pasted tasks must not keep links to tasks of
                    // the source, and the original positions are saved because AddNewTask
                    // positions each control from LocationUnzoomed.
                    foreach (TaskCore task in tasks)
                    {
                        task.ClearConnections();

                        // Save it's position for later...
                        originalLocations.Add(task.LocationUnzoomed);
                    }       

                    List<TaskControl> taskControlsToBeSelected = new List<TaskControl>();
                    List<TaskCore> invalidTasks = new List<TaskCore>();
                    int loopCount = 0;
                    foreach (TaskCore task in tasks)
                    {
                        UserFunctionTask userFunctionTask = task as UserFunctionTask;
                        if (userFunctionTask != null)
                        {
                            // A pasted user function task is tied to this program before it is
                            // added.
                            userFunctionTask.InitializeProgramSnippet(this.Program);

                        }

                        TaskControl taskControl = this.AddNewTask(task);
                        // A null control means AddNewTask refused the task for a circular
                        // reference; that task is dropped from the list so it gets no new ID
                        // below.
                        if (taskControl != null)
                            {
                                taskControlsToBeSelected.Add(taskControl);

                                // Update the position to be a slight offset from the original for "pasting" effect...
                                task.LocationUnzoomed = new PointF(originalLocations[loopCount].X + Globals.PasteOffset, originalLocations[loopCount].Y + Globals.PasteOffset);
                            }
                            else
                            {
                                invalidTasks.Add(task);
                            }

                        loopCount++;
                    }

                    foreach (TaskCore task in invalidTasks)
                    {
                        tasks.Remove(task);
                    }

                    foreach (TaskCore task in tasks)
                    {
                        // These are not cloned as pasting is the same (so far) as cut and paste.
                        task.ID = this.Program.NextTaskID;
                    }

                    bool allControlsVisible = true;
                    foreach (Control control in taskControlsToBeSelected)
                    {
                        if (!this.ViewportBounds.Contains(control.Bounds))
                        {
                            allControlsVisible = false;
                            break;
                        }
                    }

                    // If any pasted control falls outside the viewport, all are stacked from 50 px
                    // inside the viewport's top-left corner, each PasteOffset further down and
                    // right: viewport at (200,100) puts the first at (250,150).
                    if (!allControlsVisible)
                    {
                        int loopCounter = 0;
                        foreach (Control control in taskControlsToBeSelected)
                        {
                            control.Left = this.ViewportBounds.Left + 50 + loopCounter * Globals.PasteOffset;
                            control.Top = this.ViewportBounds.Top + 50 + loopCounter * Globals.PasteOffset;
                            loopCounter++;
                        }
                    }

                    // Select all the pasted controls...
                    this.DeselectAll();
                    foreach (TaskControl control in taskControlsToBeSelected)
                    {
                        control.Selected = true;
                    }

                    if (this.TasksSelected != null)
                    {
                        TaskControlsSelectedEventArgs tse = new TaskControlsSelectedEventArgs(taskControlsToBeSelected);
                        this.TasksSelected(this, tse);
                    }

                    this.ResumeLayout();
                }
                finally
                {
                    this.Program.EndUndoChain("Paste Task(s)");
                }
            }
        }

        /// <summary>
        /// Selects every task and reports them all through TasksSelected.
        /// </summary>
        internal void SelectAll()
        {
            foreach (TaskControl control in this.TaskControls)
            {
                control.Selected = true;
            }

            if (this.TasksSelected != null)
            {
                var tasks = new List<TaskControl>(this.TaskControls);
                var tse = new TaskControlsSelectedEventArgs(tasks);
                this.TasksSelected(this, tse);
            }
        }

        /// <summary>
        /// Raises no TasksSelected; callers that need it raise it themselves.
        /// </summary>
        internal void DeselectAll()
        {
            foreach (TaskControl control in this.TaskControls)
            {
                control.Selected = false;
            }
        }

        /// <summary>
        /// Resets the program's top-level snippet, whichever snippet is on display.
        /// </summary>
        internal void Reset()
        {
            this.Program.ProgramSnippet.Reset();
        }

        /// <summary>
        /// Returns the first child control whose TaskCore is this exact task, or null when the task
        /// has no control on this surface.
        /// </summary>
        internal TaskControl GetTaskControlFromTask(ITaskCore task)
        {
            TaskControl taskControl = null;

            foreach (Control c in this.Controls)
            {
                TaskControl control = c as TaskControl;
                if (control != null && control.TaskCore == task)
                {
                    taskControl = control;
                    break;
                }
            }

            return taskControl;
        }

        /// <summary>
        /// Finds the socket control for an input or output: first the task of the displayed snippet
        /// that owns it, by reference, then the matching socket among that task's child controls.
        /// Returns null when the owner is in another snippet or has no control.
        /// </summary>
        internal SocketControl GetSocketControlFromInputOutputBase(InputOutputBase inputOrOutput)
        {
            SocketControl socketControl = null;

            IInput input = inputOrOutput as IInput;
            IOutput output = inputOrOutput as IOutput;

            TaskCore taskCore = null;
            foreach (ITaskCore task in this.ProgramSnippet.Tasks)
            {
                TaskCore tc = (TaskCore)task;

                if (input != null)
                {
                    foreach (IInput tcInput in tc.Inputs)
                    {
                        if (tcInput == inputOrOutput)
                        {
                            taskCore = tc;
                            break;
                        }
                    }
                }
                else if (output != null)
                {
                    foreach (IOutput tcOutput in tc.Outputs)
                    {
                        if (tcOutput == inputOrOutput)
                        {
                            taskCore = tc;
                            break;
                        }
                    }
                }

                if (taskCore != null)
                    break;
            }

            if (taskCore != null)
            {
                TaskControl taskControl = this.GetTaskControlFromTask(taskCore);

                if (taskControl != null)
                {
                    foreach (Control control in taskControl.Controls)
                    {
                        if (input != null)
                        {
                            InputSocketControl inputSocketControl = control as InputSocketControl;

                            if (inputSocketControl != null && inputSocketControl.Input == inputOrOutput)
                            {
                                socketControl = inputSocketControl;
                                break;
                            }
                        }
                        else if (output != null)
                        {
                            OutputSocketControl outputSocketControl = control as OutputSocketControl;

                            if (outputSocketControl != null && outputSocketControl.Output == inputOrOutput)
                            {
                                socketControl = outputSocketControl;
                                break;
                            }
                        }
                    }
                }
            }

            return socketControl;
        }

        /// <summary>
        /// Lays out the tasks of the snippet in view from its start tasks along their links: each
        /// task one row below the lowest task that links into it, the tasks of a row side by side
        /// in their present left-to-right order, rows and tasks spaced by their frames, the first
        /// start task staying where it is. The moves are recorded as a drag records them, as one
        /// undo step.
        /// </summary>
        internal void AutoArrangeTasks()
        {
            List<TaskControl> controls = new List<TaskControl>(this.TaskControls);
            Dictionary<TaskCore, int> levels = new Dictionary<TaskCore, int>();
            foreach (TaskControl control in controls)
            {
                // Every task starts at level 0; a task linked from a task at level n is raised to
                // n + 1.
                levels[control.TaskCore] = 0;
            }

            // A link back up (a loop) can raise a level only as far as there are tasks.
            for (int pass = 0; pass < controls.Count; pass++)
            {
                foreach (TaskControl control in controls)
                {
                    foreach (IOutput output in control.TaskCore.Outputs)
                    {
                        foreach (IConnection connection in output.Connections)
                        {
                            // Links to tasks not shown on this surface are skipped through
                            // ContainsKey.
                            TaskCore next = connection.Input.Parent as TaskCore;
                            if (next != null && levels.ContainsKey(next) && levels[next] <= levels[control.TaskCore] && levels[control.TaskCore] < controls.Count)
                            {
                                levels[next] = levels[control.TaskCore] + 1;
                            }
                        }
                    }
                }
            }

            List<ITaskCore> startTasks = this.ProgramSnippet.StartTasks;
            // Without a start task that has a control here, nothing is moved and no undo chain is
            // opened.
            TaskControl origin = startTasks.Count > 0 ? this.GetTaskControlFromTask(startTasks[0]) : null;
            if (origin == null)
            {
                return;
            }
            int centreX = origin.Left + origin.Width / 2;
            int top = origin.Top;

            try
            {
                this.Program.BeginUndoChain("Auto Arrange");
                foreach (IGrouping<int, TaskControl> row in controls.GroupBy(control => levels[control.TaskCore]).OrderBy(row => row.Key))
                {
                    List<TaskControl> rowControls = row.OrderBy(control => control.Left).ToList();
                    // The row is centred on the origin's centre: widths 100 and 120 with spacing
                    // 30 span 250 px, so around centreX 500 the row starts at 375 and the second
                    // task at 505.
                    int left = centreX - (rowControls.Sum(control => control.Width) + AutoArrangeSpacing * (rowControls.Count - 1)) / 2;
                    foreach (TaskControl control in rowControls)
                    {
                        TaskCore task = control.TaskCore;
                        // LocationOnBeginMove is set before the control moves so the undo item
                        // holds the old and new model location, as RecordTaskMoveUndo records a
                        // drag.
                        task.LocationOnBeginMove = task.LocationUnzoomed;
                        control.Location = new Point(left, top);
                        task.AddUndoItem(string.Format("Move Task '{0}'", task.TaskInstanceName), task, "LocationUnzoomed", task.LocationOnBeginMove, task.LocationUnzoomed);
                        left += control.Width + AutoArrangeSpacing;
                    }
                    // Rows are spaced by their tallest task plus twice the spacing, here 60 px.
                    top += rowControls.Max(control => control.Height) + AutoArrangeSpacing * 2;
                }
            }
            finally
            {
                this.Program.EndUndoChain("Auto Arrange");
            }

            // Mono raises Move before a task's window has moved, so a line that followed the move
            // still ends at the task's old sockets; the surface is drawn again from the new places.
            this.RefreshView();
        }

        private const int AutoArrangeSpacing = 30;

        /// <summary>
        /// Links the selected tasks top to bottom, each task's first output to the next task's
        /// first input, as one undo chain. An existing link is reported and skipped; a task without
        /// outputs or inputs is not linked but still becomes the task the next one links from.
        /// </summary>
        internal void ChainSelectedTasks()
        {
            List<TaskControl> selectedControls = this.SelectedControls;
            // The sort orders by Top only; List.Sort is not stable, so tasks at equal heights may
            // chain in either order.
            selectedControls.Sort(this.CompareTaskControlsVertically);

            if (selectedControls.Count > 1)
            {
                try
                {
                    this.Program.BeginUndoChain("Chain Multiple Tasks");
                    TaskControl previousTask = null;
                    foreach (TaskControl task in selectedControls)
                    {
                        if (previousTask == null)
                        {
                            // We're just starting off...
                            previousTask = task;
                        }
                        else if (previousTask.TaskCore.Outputs.Count > 0)
                        {
                            if (task.TaskCore.Inputs.Count > 0)
                            {
                                try
                                {
                                    IConnection connection = new Connection(task.TaskCore.Inputs[0], previousTask.TaskCore.Outputs[0]);
                                    this.AddConnectionControl(connection);
                                }
                                catch (DuplicateConnectionException)
                                {
                                    string message = string.Format("A connection already exists between tasks '{0}' and '{1}'.  This connection will be skipped and the remaining connections will be created.", task.TaskCore.TaskInstanceName, previousTask.TaskCore.TaskInstanceName);
                                    MessageBox.Show(message, "Chain Selected Tasks", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }

                                previousTask = task;
                            }
                            else
                            {
                                // We'll not chain this one but we'll chain the next one to one
                                // two down (this one's predecessor) in the chain.
                                previousTask = task;
                            }
                        }
                        else
                        {
                            // We'll not chain this one but we'll chain the next one to one
                            // two down (this one's predecessor) in the chain.
                            previousTask = task;
                        }
                    }
                }
                finally
                {
                    this.Program.EndUndoChain("Chain Multiple Tasks");
                }
            }
        }

        /// <summary>
        /// Breaks only links whose two ends are both selected tasks. They are collected first,
        /// without repeats, because Disconnect changes the connection lists being walked.
        /// </summary>
        internal void UnchainSelectedTasks()
        {
            List<ITaskCore> tasks = new List<ITaskCore>();
            foreach (TaskControl control in this.SelectedControls)
            {
                tasks.Add(control.TaskCore);
            }

            List<Connection> connectionsToDeleteList = new List<Connection>();
            foreach (ITaskCore task in tasks)
            {
                foreach (Input input in task.Inputs)
                {
                    foreach (Connection c in input.Connections)
                    {
                        bool shouldDelete = tasks.Contains(c.Output.Parent);
                        if (shouldDelete && !connectionsToDeleteList.Contains(c))
                        {
                            connectionsToDeleteList.Add(c);
                        }
                    }
                }
            }

            try
            {
                this.Program.BeginUndoChain("Unchain Multiple Tasks");
                foreach (Connection c in connectionsToDeleteList)
                {
                    c.Disconnect();
                }
            }
            finally
            {
                this.Program.EndUndoChain("Unchain Multiple Tasks");
            }
        }

        /// <summary>
        /// Removes the links among the selected tasks and then chains them top to bottom, in two
        /// separate undo chains.
        /// </summary>
        internal void RechainSelectedTasks()
        {
            this.UnchainSelectedTasks();
            this.ChainSelectedTasks();
        }

        /// <summary>
        /// Undo can add or remove tasks in any snippet, so the view is rebuilt and the current
        /// selection reported again.
        /// </summary>
        internal void Undo()
        {
            this.Program.Undo();

            this.RefreshView();

            if (this.TasksSelected != null)
            {
                TaskControlsSelectedEventArgs e = new TaskControlsSelectedEventArgs(this.SelectedControls);
                this.TasksSelected(this, e);
            }
        }

        internal void Redo()
        {
            this.Program.Redo();

            this.RefreshView();

            if (this.TasksSelected != null)
            {
                TaskControlsSelectedEventArgs e = new TaskControlsSelectedEventArgs(this.SelectedControls);
                this.TasksSelected(this, e);
            }
        }

        /// <summary>
        /// Call before a drag of the selection; RecordTaskMoveUndo afterwards records each selected
        /// task's move from this saved location.
        /// </summary>
        internal void InitializeBeginTaskMove()
        {
            foreach (TaskControl c in this.TaskControls)
            {
                if (c.Selected)
                {
                    c.TaskCore.LocationOnBeginMove = c.TaskCore.LocationUnzoomed;
                }
            }
        }

        /// <summary>
        /// Records one undo item per selected task, from LocationOnBeginMove to its present
        /// LocationUnzoomed.
        /// </summary>
        internal void RecordTaskMoveUndo()
        {
            foreach (TaskControl c in this.TaskControls)
            {
                if (c.Selected)
                {
                    c.TaskCore.AddUndoItem(string.Format("Move Task '{0}'", c.TaskCore.TaskInstanceName), c.TaskCore, "LocationUnzoomed", c.TaskCore.LocationOnBeginMove, c.TaskCore.LocationUnzoomed);
                }
            }
        }
        
        /// <summary>
        /// Returns null when the name dialog is not confirmed with OK.
        /// </summary>
        internal UserFunction CreateUserDefinedFunction()
        {
            UserFunction userFunction = null;

            EditUserFunctionForm form = new EditUserFunctionForm(this.Program);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                userFunction = this.CreateUserDefinedFunction(form.FunctionName);
            }

            return userFunction;
        }

        internal UserFunction CreateUserDefinedFunction(string name)
        {
            UserFunction userFunction = this.Program.AddFunction(name, null);
            string undoDescription = string.Format("Add User-Defined Function '{0}'", name);
            // Undo removes the new function and redo adds the same UserFunction object back, so
            // references to it stay valid across undo.
            this.Program.ProgramSnippet.AddUndoItem(undoDescription, this.Program, "RemoveFunction", new object[] { userFunction }, this.Program, "AddFunction", new object[] { userFunction });
            return userFunction;
        }

        internal void EditUserDefinedFunction(string name)
        {
            // Show dialog for user to enter new name
            EditUserFunctionForm form = new EditUserFunctionForm(this.Program);
            form.FunctionName = name;
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.Program.RenameFunction(name, form.FunctionName);
                string undoDescription = string.Format("Rename function to '{0}'", form.FunctionName);
                // Undo renames back from the new name to the old, redo from the old to the new.
                this.Program.ProgramSnippet.AddUndoItem(undoDescription, this.Program, "RenameFunction", new object[] { form.FunctionName, name }, this.Program, "RenameFunction", new object[] { name, form.FunctionName });
            }
        }

        internal void RemoveUserDefinedFunction(string name)
        {
            UserFunction userFunction = this.Program.RemoveFunction(name);
            string undoDescription = string.Format("Remove User-Defined Function '{0}'", name);
            this.Program.ProgramSnippet.AddUndoItem(undoDescription, this.Program, "AddFunction", new object[] { userFunction }, this.Program, "RemoveFunction", new object[] { userFunction });
        }

        /// <summary>
        /// Centres on the first start task; without one, on the top-most task whose Y is above 0,
        /// so tasks at or above the surface's top edge are skipped. If neither exists the view
        /// stays put.
        /// </summary>
        internal void CenterView()
        {
            TaskControl taskControl = null;

            List<ITaskCore> startTasks = this.ProgramSnippet.StartTasks;
            if (startTasks.Count > 0)
            {
                taskControl = this.GetTaskControlFromTask(startTasks[0]);
            }
            else
            {
                // We're in the middle of a build or there was no
                // prior trigger as a starting point.
                // Find the top-most task in the design area and
                // center on that.
                float topMostPoint = float.MaxValue;

                foreach (Control c in this.Controls)
                {
                    TaskControl tc = c as TaskControl;

                    if (tc != null)
                    {
                        if (tc.Location.Y < topMostPoint)
                        {
                            if (tc.Location.Y > 0)
                            {
                                topMostPoint = tc.Location.Y;
                                taskControl = tc;
                            }
                        }
                    }
                }
            }

            if (taskControl != null)
            {
                this.EnsureTaskVisible(taskControl);
            }
        }

        internal void AutoArrange()
        {
            this.AutoArrangeTasks();
            this.CenterView();
        }

        // Internal method...
        internal void SelectFromTaskDown(TaskControl taskControl)
        {
            this.DeselectAll();
            this.SelectFromTaskDownRecursive(taskControl);

            if (this.TasksSelected != null)
            {
                TaskControlsSelectedEventArgs e = new TaskControlsSelectedEventArgs(this.SelectedControls);
                this.TasksSelected(this, e);
            }
        }

        internal void SelectFromTaskUp(TaskControl taskControl)
        {
            this.DeselectAll();
            this.SelectFromTaskUpRecursive(taskControl);

            if (this.TasksSelected != null)
            {
                TaskControlsSelectedEventArgs e = new TaskControlsSelectedEventArgs(this.SelectedControls);
                this.TasksSelected(this, e);
            }
        }

        /// <summary>
        /// Mouse capture keeps pan moves coming when the cursor leaves the control; MouseUp ends
        /// the pan.
        /// </summary>
        internal void InitiatePan()
        {
            this.CursorPositionAtStartMouseOperation = Cursor.Position;
            this.LocationAtStartScrolling = this.Location;
            this.Capture = true;
            this.CurrentlyScrolling = true;
        }

        internal void RefreshView()
        {
            this.RefreshView(false);
        }

        // Private methods...
        private void CreateUserDefinedFunctionFromSelectedTasks()
        {
            try
            {
                this.Program.BeginUndoChain("Create User-Defined Function (Selected Tasks)");

                // A cancelled name dialog leaves only the empty undo chain.
                UserFunction userDefinedFunction = this.CreateUserDefinedFunction();

                if (userDefinedFunction != null)
                {
                    // Figure out how to move it to the center of the selected tasks 
                    // by determining the average location.
                    float sumOfLocationX = 0;
                    float sumOfLocationY = 0;

                    foreach (TaskControl taskControl in this.SelectedControls)
                    {
                        // Centres are averaged in zoomed client space, then divided by zoom:
                        // centres (100,200) and (300,400) at zoom 0.5 give (200,300) and then
                        // (400,600).
                        sumOfLocationX += taskControl.Location.X + taskControl.Width / 2;
                        sumOfLocationY += taskControl.Location.Y + taskControl.Height / 2;
                    }

                    sumOfLocationX /= this.SelectedControls.Count;
                    sumOfLocationY /= this.SelectedControls.Count;

                    sumOfLocationX /= this.ZoomFactor;
                    sumOfLocationY /= this.ZoomFactor;

                    ContainerTaskCore containerTask = new UserFunctionTask(new UserFunctionTaskImplementation(), this.ProgramSnippet, userDefinedFunction);
                    containerTask.LocationUnzoomed = new Point((int)sumOfLocationX, (int)sumOfLocationY);
                    containerTask.TaskInstanceName = userDefinedFunction.Name;
                    this.AddNewTask(containerTask);

                    // Now move all the existing tasks into the new 
                    // subordinate snippet and take care of parent 
                    // snippet issues...
                    foreach (TaskControl taskControl in this.SelectedControls)
                    {
                        // Remove tasks from source (==parent) task snippet...
                        this.ProgramSnippet.Tasks.Remove(taskControl.TaskCore);

                        // ...and add them to the destination (child) task snippet...
                        containerTask.ChildSnippet.Tasks.Add(taskControl.TaskCore);
                        // Undo calls SetTaskParent to move the task back to this snippet, redo
                        // moves it into the child snippet again.
                        taskControl.TaskCore.AddUndoItem("CreateUserDefinedFunctionFromSelectedTasks, reset task parent", this, "SetTaskParent", new object[] { taskControl.TaskCore, this.ProgramSnippet }, new object[] { taskControl.TaskCore, containerTask.ChildSnippet });
                    }

                    // Now we need to sort out connections from tasks outside the container task's
                    // new child snippet to tasks inside the child snippet...
                    foreach (TaskControl taskControl in this.SelectedControls)
                    {
                        // Go through all the input sockets...
                        foreach (IInput input in taskControl.TaskCore.Inputs)
                        {
                            // Make list to discover which connections we need to remove...
                            List<IConnection> connectionsToRemove = new List<IConnection>();

                            foreach (IConnection connection in input.Connections)
                            {
                                IOutput output = connection.Output;
                                TaskCore taskCoreOfOutput = (TaskCore)output.Parent;
                                ProgramSnippet snippetOfTaskCoreOfOutput = taskCoreOfOutput.ParentSnippet;
                                // A task whose ParentSnippet is still the displayed snippet lies
                                // outside the new function, so this link crosses into it.
                                if (snippetOfTaskCoreOfOutput == this.ProgramSnippet)
                                {
                                    // A connection from a task outside the new snippet to a task
                                    // inside the new snippet...
                                    connectionsToRemove.Add(connection);
                                }
                            }

                            foreach (Connection connectionToRemove in connectionsToRemove)
                            {
                                IOutput output = connectionToRemove.Output;

                                // Remove connection...
                                connectionToRemove.Disconnect();

                                // Make connection from external task to first task in snippet,
                                // one task below selected tasks...
                                TaskCore taskToMoveAndConnect = containerTask.ChildSnippet.Tasks[0];
                                PointF newLocation = new PointF(taskControl.Left, taskControl.Top - taskControl.Height - 20);
                                PointF newLocationUnzoomed = new PointF(newLocation.X / this.ZoomFactor, newLocation.Y / this.ZoomFactor);
                                taskToMoveAndConnect.LocationUnzoomed = newLocationUnzoomed;

                                try
                                {
                                    // The selected task...
                                    new Connection(input, taskToMoveAndConnect.Outputs[0]);
                                }
                                catch (DuplicateConnectionException)
                                {
                                }

                                try
                                {
                                    // ...with the single output in the container task.
                                    IConnection newConnection = new Connection(containerTask.Inputs[0], output);
                                    this.AddConnectionControl(newConnection);
                                }
                                catch (DuplicateConnectionException)
                                {
                                }
                            }
                        }

                        // Go through all the outputs...
                        foreach (IOutput output in taskControl.TaskCore.Outputs)
                        {
                            // Make list to discover which connections we need to remove...
                            List<IConnection> connectionsToRemove = new List<IConnection>();

                            foreach (IConnection connection in output.Connections)
                            {
                                IInput input = connection.Input;
                                TaskCore taskCoreOfInput = (TaskCore)input.Parent;
                                ProgramSnippet snippetOfTaskCoreOfInput = taskCoreOfInput.ParentSnippet;
                                // A link from an inner task to a task still in this snippet is
                                // replaced by one from the container's first output; duplicates
                                // are skipped.
                                if (snippetOfTaskCoreOfInput == this.ProgramSnippet)
                                {
                                    // A connection from a task inside the new snippet to a task
                                    // outside the new snippet...
                                    connectionsToRemove.Add(connection);
                                }
                            }

                            foreach (Connection connectionToRemove in connectionsToRemove)
                            {
                                IInput input = connectionToRemove.Input;

                                // Remove connection...
                                connectionToRemove.Disconnect();

                                // ...and create a new connection with the single input
                                // in the container task...
                                try
                                {
                                    IConnection newConnection = new Connection(input, containerTask.Outputs[0]);
                                    this.AddConnectionControl(newConnection);
                                }
                                catch (DuplicateConnectionException)
                                {
                                }
                            }
                        }
                    }

                    this.RefreshView();
                }
            }
            finally
            {
                this.Program.EndUndoChain("Create User-Defined Function");
            }
        }

        /// <summary>
        /// Named as an undo or redo action by CreateUserDefinedFunctionFromSelectedTasks; moves the
        /// task between snippet task lists.
        /// </summary>
        private void SetTaskParent(TaskCore task, ProgramSnippet destinationSnippet)
        {
            task.ParentSnippet.Tasks.Remove(task);
            destinationSnippet.Tasks.Add(task);
        }

        /// <summary>
        /// Selects this task and every task reachable through its outputs. A task already selected
        /// is not visited again, which also ends the walk on loops.
        /// </summary>
        private void SelectFromTaskDownRecursive(TaskControl taskControl)
        {
            if (taskControl.Selected)
                return;

            taskControl.Selected = true;

            foreach (IOutput output in taskControl.TaskCore.Outputs)
            {
                foreach (IConnection connection in output.Connections)
                {
                    TaskCore task = connection.Input.Parent as TaskCore;
                    TaskControl taskControlOfConnectedTask = task.Control;
                    this.SelectFromTaskDownRecursive(taskControlOfConnectedTask);
                }
            }
        }

        /// <summary>
        /// The same walk as SelectFromTaskDownRecursive, following inputs back to the tasks that
        /// feed this one.
        /// </summary>
        private void SelectFromTaskUpRecursive(TaskControl taskControl)
        {
            if (taskControl.Selected)
                return;

            taskControl.Selected = true;

            foreach (IInput input in taskControl.TaskCore.Inputs)
            {
                foreach (IConnection connection in input.Connections)
                {
                    TaskCore task = connection.Output.Parent as TaskCore;
                    TaskControl taskControlOfConnectedTask = task.Control;
                    this.SelectFromTaskUpRecursive(taskControlOfConnectedTask);
                }
            }
        }

        /// <summary>
        /// Compares the start of the entry assembly's full name with "ScriptStudio"; if they
        /// differ, it disposes the parent control and shows a warning message on a new thread.
        /// </summary>
        private void EnsureNotStolen()
        {
            Assembly assembly = Assembly.GetEntryAssembly();

            // Check to see if it's really a designer...
            bool embeddedForCheating = true;
            if (assembly.FullName.Length > "ScriptStudio".Length)
            {
                if (assembly.FullName.Substring(0, "ScriptStudio".Length) == "ScriptStudio")
                {
                    embeddedForCheating = false;
                }
            }

            
            if (embeddedForCheating)
            {
                this.Parent.Dispose();
                Thread thread = new Thread(this.ShowInvalidLicenseMessage);
                thread.Start();
            }
        }

        private void ShowInvalidLicenseMessage()
        {
            MessageBox.Show("Please do not try to use these controls in your own application without purchasing them first.  See www.vendor.example for details.", "Cheat", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        internal void AdjustSurfaceSize(bool moveTopLeftEdgeToZero)
        {
        }

        // Private methods...
        private void RefreshView(bool refreshTaskControlStates)
        {
            // Hidden and with layout suspended during the rebuild so the cleared and partly filled
            // surface is not drawn.
            this.Hide();
            this.SuspendLayout();

            // Clear raises ControlRemoved for each task control, which detaches its handlers
            // before new controls are made.
            this.Controls.Clear();

            foreach (ITaskCore taskCore in this.ProgramSnippet.Tasks)
            {
                TaskCore task = (TaskCore)taskCore;
                this.AddTask(task);
            }

            this.AdjustSurfaceSize(false);

            if (refreshTaskControlStates)
            {
                foreach (ITaskCore taskCore in this.ProgramSnippet.Tasks)
                {
                    TaskCore task = (TaskCore)taskCore;
                    task.Control.RefreshView();
                }
            }

            // Now all the tasks are in...establish and paint all the connections...
            foreach (ITaskCore taskCore in this.ProgramSnippet.Tasks)
            {
                TaskCore task = (TaskCore)taskCore;
                foreach (IInput input in task.Inputs)
                {
                    foreach (IConnection connection in input.Connections)
                    {
                        this.AddConnectionControl(connection);
                    }
                }
            }

            this.ResumeLayout();
            this.Show();
        }

        /// <summary>
        /// Does nothing when either end's socket control is missing, as for a link to a task in
        /// another snippet.
        /// </summary>
        internal void AddConnectionControl(IConnection connection)
        {
            InputSocketControl inputSocketControl = this.GetSocketControlFromInputOutputBase((InputOutputBase)connection.Input) as InputSocketControl;
            OutputSocketControl outputSocketControl = this.GetSocketControlFromInputOutputBase((Output)connection.Output) as OutputSocketControl;

            if (inputSocketControl != null && outputSocketControl != null)
            {
                ConnectionControl connectionControl = ConnectionControl.CreateControl((Connection)connection, outputSocketControl.OutputPointOnDesignSurface, inputSocketControl.InputPointOnDesignSurface);
                this.Controls.Add(connectionControl);
                // SendToBack keeps the link control behind the task controls; Hide, Show and
                // Invalidate force it to redraw at once.
                connectionControl.SendToBack();
                connectionControl.MouseEnter += this.ConnectionControl_MouseEnterOrLeave;
                connectionControl.MouseLeave += this.ConnectionControl_MouseEnterOrLeave;
                connectionControl.FollowedChanged += this.ConnectionControl_FollowedChanged;
                connectionControl.Disconnected += this.ConnectionControl_Disconnected;
                connectionControl.Hide();
                connectionControl.Show();
                connectionControl.Invalidate();
            }
        }

        private TaskControl AddNewTask(Type t, Point pointZoomed)
        {
            TaskCore task;
            // A type implementing IContainerTaskImplementation becomes a ContainerTaskCore over
            // the displayed snippet; any other type a plain TaskCore.
            Type implementsContainerInterface = t.GetInterface(typeof(IContainerTaskImplementation).Name);
            
            if (implementsContainerInterface != null)
            {
                IContainerTaskImplementation containerTaskImplementation = Activator.CreateInstance(t) as IContainerTaskImplementation;
                task = new ContainerTaskCore(containerTaskImplementation, this.ProgramSnippet);
            }
            else
            {
                ITaskImplementation taskImplementation = Activator.CreateInstance(t) as ITaskImplementation;
                task = new TaskCore(taskImplementation);
            }

            // The drop point is stored unzoomed; AddNewTask(TaskCore) scales it back and centres
            // the control on it, so the drop point ends at the task's centre.
            PointF pointUnzoomed = new PointF(pointZoomed.X / this.ZoomFactor, pointZoomed.Y / this.ZoomFactor);
            task.LocationUnzoomed = pointUnzoomed;

            TaskControl taskControl = this.AddNewTask(task);

            return taskControl;
        }

        private TaskControl AddNewTask(TaskCore task)
        {
            TaskControl taskControl = task.CreateControl();
            // The task joins the snippet before AddTask raises TaskAdded, so that the handlers,
            // such as the Navigation tree, find it there.
            this.ProgramSnippet.Tasks.Add(task);
            this.AddTask(task, taskControl);

            // With LocationUnzoomed (600,400), zoom 0.5 and a control 100 by 40, the control goes
            // to (250,180).
            Point newLocation = new Point((int)(task.LocationUnzoomed.X * this.ZoomFactor - taskControl.Width / 2), (int)(task.LocationUnzoomed.Y * this.ZoomFactor - taskControl.Height / 2));
            taskControl.Location = newLocation;

            try
            {
                this.AlteringTasksInSnippet = true;
                // When the added task would make a circular reference, it is deleted again, null
                // is returned and an error box is shown.
                this.Program.CheckForCircularReference();

                string undoDescription = string.Format("Add Task '{0}'", task.TaskInstanceName);
                // Undo calls the task's Delete; redo calls AddTaskForUndo with the task and this
                // snippet.
                task.AddUndoItem(undoDescription, task, "Delete", null, this, "AddTaskForUndo", new object[] { task, this.ProgramSnippet });
            }
            catch (CircularReferenceException)
            {
                task.Delete();
                taskControl = null;
                MessageBox.Show("The function cannot be added.  It would result in a circular reference.", "Add Function", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.AlteringTasksInSnippet = false;
            }
            
            return taskControl;
        }

        private TaskControl AddTask(TaskCore task)
        {
            return this.AddTask(task, null);
        }

        /// <summary>
        /// Shows a task: gives a new task an ID, makes a control if none is given, initializes a
        /// container's child snippet, adds and wires the control and raises TaskAdded.
        /// </summary>
        private TaskControl AddTask(TaskCore task, TaskControl control)
        {
            // If the task is new, it will have an id of -1, so ensure a
            // valid unique ID is created using the currently loaded
            // project...
            if (task.ID < 0)
            {
                task.ID = this.Program.NextTaskID;
            }

            if (control == null)
            {
                control = task.CreateControl();
                // A control made here is placed at LocationUnzoomed without scaling by ZoomFactor.
                control.Location = new Point((int)task.LocationUnzoomed.X, (int)task.LocationUnzoomed.Y);
            }

            ContainerTaskCore containerTask = task as ContainerTaskCore;
            if (containerTask != null)
            {
                ProgramSnippet snippet = (ProgramSnippet)containerTask.ChildSnippet;
                snippet.Initialize(this.Program);
            }

            this.Controls.Add(control);
            control.RefreshView();
            control.BringToFront();

            // These ten subscriptions are matched by the removals in
            // ContainedDesignSurface_ControlRemoved and Delete; a new handler must be added in all
            // three places.
            control.SelectedTaskMoved += this.TaskControl_SelectedTaskMove;
            control.TaskSelected += this.TaskControl_TaskSelected;
            control.TaskSelectedIndividually += this.TaskControl_TaskSelectedIndividually;
            control.ConnectionCreated += this.TaskControl_ConnectionCreated;
            control.CreateUserDefinedFunctionRequested += this.TaskControl_CreateUserDefinedFunctionRequested;
            control.SelectFromHereUpRequested += this.TaskControl_SelectFromHereUpRequested;
            control.SelectFromHereDownRequested += this.TaskControl_SelectFromHereDownRequested;
            control.RunFromHereRequested += this.TaskControl_RunFromHereRequested;
            control.CreateVariableRequested += this.TaskControl_CreateVariableRequested;
            control.AutoScrollViewPortRequested += this.TaskControl_AutoScrollViewPortRequested;
            
            if (this.TaskAdded != null)
            {
                TaskEventArgs e = new TaskEventArgs(task);
                this.TaskAdded(this, e);
            }

            return control;
        }

        /// <summary>
        /// Named as an undo or redo action by Delete and AddNewTask; always puts the task back into
        /// its snippet, but shows it only if that snippet is on display.
        /// </summary>
        private void AddTaskForUndo(TaskCore task, ProgramSnippet snippet)
        {
            snippet.Tasks.Add(task);

            // Only show the task if its snippet is the one currently displayed...
            if (object.ReferenceEquals(this.ProgramSnippet, snippet))
            {
                this.AddTask(task);
            }
        }

        // Navigation...
        internal void Navigate()
        {
            this.Navigate(Cursor.Position);
        }

        /// <summary>
        /// Opens a 125 by 125 navigation window centred on the point, moves the cursor to its
        /// viewport centre and starts capture; the window closes itself when capture is released.
        /// </summary>
        internal void Navigate(Point point)
        {
            NavigationForm navigationForm = new NavigationForm(this.DesignSurface);
            navigationForm.Size = new Size(125, 125);
            navigationForm.ReleaseCapture += this.navigationForm_ReleaseCapture;

            // Center the navigation form on the given point...
            point = new Point(point.X - navigationForm.Width / 2, point.Y - navigationForm.Height / 2);
            navigationForm.Location = point;
            navigationForm.Show();

            Cursor.Position = navigationForm.ViewportCenterOnScreen;
            navigationForm.BeginCapture();
        }

        private void navigationForm_ReleaseCapture(object sender, EventArgs e)
        {
            NavigationForm navigationForm = (NavigationForm)sender;
            navigationForm.Close();
        }

        /// <summary>
        /// Fires after the view has rested 1500 ms. A fresh position invalidates the forward list,
        /// like a browser after following a new link.
        /// </summary>
        private void uxNavigationHistoryTimer_Tick(object sender, EventArgs e)
        {
            this.uxNavigationHistoryTimer.Stop();
            this.NavigationFuture.Clear();
            NavigationHistoryPosition position = this.GetCurrentNavigationPosition();
            this.NavigationHistory.Push(position);
        }

        internal void NavigateBackward()
        {
            this.NavigateBackward(1);
        }

        /// <summary>
        /// Steps back count positions. A position still waiting on the timer is pushed first so it
        /// can be returned to. History [A, B, C] with count 1 moves C to the future and shows B,
        /// which stays on top as the current view.
        /// </summary>
        internal void NavigateBackward(int count)
        {
            // A pending position that the timer has not recorded yet is recorded now...
            bool currentPositionRecorded = !this.uxNavigationHistoryTimer.Enabled;
            this.uxNavigationHistoryTimer.Stop();

            if (!currentPositionRecorded)
            {
                this.NavigationHistory.Push(this.GetCurrentNavigationPosition());
            }

            // At least one entry must stay as the target, so count must be less than the history
            // size; otherwise nothing happens.
            if (this.NavigationHistory.Count > count)
            {
                NavigationHistoryPosition position = this.NavigationHistory.Pop();
                this.NavigationFuture.Push(position);

                for (int i = 0; i < count - 1; i++)
                {
                    position = this.NavigationHistory.Pop();
                    this.NavigationFuture.Push(position);
                }

                position = this.NavigationHistory.Peek();
                this.NavigateToPosition(position);
            }
        }

        internal void NavigateForward()
        {
            this.NavigateForward(1);
        }

        /// <summary>
        /// Moves count positions from the future back onto the history and shows the last one
        /// moved; with fewer than count stored, nothing happens.
        /// </summary>
        internal void NavigateForward(int count)
        {
            this.uxNavigationHistoryTimer.Stop();

            if (this.NavigationFuture.Count >= count)
            {
                NavigationHistoryPosition position = null;

                for (int i = 0; i < count; i++)
                {
                    position = this.NavigationFuture.Pop();
                    this.NavigationHistory.Push(position);
                }

                this.NavigateToPosition(position);
            }
        }

        /// <summary>
        /// Setting these raises Move, which restarts the history timer; the final Stop keeps the
        /// arrival from being recorded as a new position.
        /// </summary>
        private void NavigateToPosition(NavigationHistoryPosition position)
        {
            this.ParentContainerTask = position.ParentContainerTask;
            this.ZoomFactor = position.ZoomFactor;
            this.Location = position.Location;
            this.uxNavigationHistoryTimer.Stop();
        }

        private NavigationHistoryPosition GetCurrentNavigationPosition()
        {
            return new NavigationHistoryPosition(this.Location, this.ZoomFactor, this.ParentContainerTask);
        }

        /// <summary>
        /// Hidden while the snippet switches so the rebuild is not drawn step by step.
        /// </summary>
        internal void NavigateToTopMostSnippet()
        {
            this.Hide();
            this.ParentContainerTask = null;
            this.Show();
        }

        internal void NavigateToTask(int taskID)
        {
            ITaskCore task = this.Program.GetTask(taskID);

            if (task != null)
            {
                this.NavigateToTask(task);
            }
            else
            {
                // An unknown ID throws InvalidOperationException rather than doing nothing.
                throw new InvalidOperationException(string.Format("No task with ID '{0}' could be found.", taskID));
            }
        }

        internal void NavigateToTask(ITaskCore taskCore)
        {
            TaskCore task = taskCore as TaskCore;
            this.DeselectAll();

            // Switching snippets rebuilds the controls through the ProgramSnippet setter, so
            // task.Control is read only after that.
            if (this.ProgramSnippet != task.ParentSnippet)
            {
                this.ProgramSnippet = task.ParentSnippet;
            }

            task.Control.Selected = true;
            this.EnsureTaskVisible(task.Control);
        }

        /// <summary>
        /// Places the task 40 px right of its left edge at the horizontal centre and its top at one
        /// ninth of the DesignSurface height. Width 800, height 900 and a task at (1000,500) give
        /// Left -640 and Top -400.
        /// </summary>
        private void EnsureTaskVisible(TaskControl centerOnTaskControl)
        {
            float xPos = centerOnTaskControl.Location.X + 40;
            xPos -= this.DesignSurface.Width / 2;
            xPos *= -1;
            float yPos = centerOnTaskControl.Location.Y;
            yPos -= this.DesignSurface.Height / 9;
            yPos *= -1;

            this.Left = (int)xPos;
            this.Top = (int)yPos;
        }

        /// <summary>
        /// Orders by Top only; tasks at the same height compare equal.
        /// </summary>
        private int CompareTaskControlsVertically(TaskControl left, TaskControl right)
        {
            int returnValue = 0;
            if (left.Top < right.Top)
            {
                returnValue = -1;
            }
            else if (left.Top > right.Top)
            {
                returnValue = 1;
            }

            return returnValue;
        }
    }
}
