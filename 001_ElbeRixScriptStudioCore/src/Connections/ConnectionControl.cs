/*
 * A wire on a design surface, drawn as a cubic Bézier curve from an output socket point down to an
 * input socket point, is shown by this control, whose window region is cut to a widened strip
 * around the curve. Instances come from CreateControl, which reuses controls kept in a static
 * stack before building new ones. When the control joins a ContainedDesignSurface it subscribes to
 * the Move events of both task controls; each move re-reads the socket points and calls
 * RefreshView. Leaving the surface returns the control to the stack, and a disconnect on the
 * Connection sets Parent to null, which starts that path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Design;
using System.Collections.Generic;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    internal class ConnectionControl : UserControl
    {
        internal event EventHandler Disconnected;
        internal event EventHandler FollowedChanged;
        /// <summary>
        /// Shared by every instance: Recycle pushes detached controls here and CreateControl pops
        /// them, so a reused control keeps its menu and handlers.
        /// </summary>
        private static Stack<ConnectionControl> _connectionControlsRecycler = new Stack<ConnectionControl>();
        private static Stack<ConnectionControl> ConnectionControlsRecycler
        {
            get { return ConnectionControl._connectionControlsRecycler; }
            set { ConnectionControl._connectionControlsRecycler = value; }
        }

        private System.ComponentModel.IContainer components = null;
        private ContextMenuStrip uxContextMenuStrip;
        private ToolStripMenuItem uxDisconnectToolStripMenuItem;

        private Point _startPoint;
        internal Point StartPointOnDesignSurface
        {
            get { return this._startPoint; }
            private set { this._startPoint = value; }
        }

        private Point _endPoint;
        internal Point EndPointOnDesignSurface
        {
            get { return this._endPoint; }
            private set { this._endPoint = value; }
        }

        /// <summary>
        /// Converts through screen coordinates, so it needs a non-null Parent; both points are used
        /// to build the clipping path in control-local coordinates.
        /// </summary>
        private Point StartPointOnConnectionControl
        {
            get { return PointToClient(this.Parent.PointToScreen(StartPointOnDesignSurface)); }
        }

        private Point EndPointOnConnectionControl
        {
            get { return PointToClient(this.Parent.PointToScreen(EndPointOnDesignSurface)); }
        }

        /// <summary>
        /// Distance of the vertical Bézier handles from each end. Example: start (100,100), end
        /// (100,300) gives length 200, min(50,165)=50, a downward drop of 200 scales it by
        /// 1-0.05*10=0.5 to 25, and 200*0.075+25 gives 40.
        /// </summary>
        private int SplineHandleOffset
        {
            get
            {
                int diffWidth = Math.Abs(EndPointOnDesignSurface.X - StartPointOnDesignSurface.X);
                int diffHeight = EndPointOnDesignSurface.Y - StartPointOnDesignSurface.Y;
                int pathHeight = Math.Abs(diffHeight); 

                int lineLength = (int)Math.Sqrt(Math.Pow(diffWidth, 2) + Math.Pow(pathHeight, 2));
 
                // For lines shorter than 35 this is negative; the clamp below then raises it to 3.
                int splineHandleOffset = Math.Min(50, lineLength - 35);
                if (diffHeight > 0)
                {
                    // Only downward paths are damped, by 5% per pixel of drop up to 10 pixels, so
                    // the multiplier stays between 0.95 and 0.5.
                    double multiplier = 0.05 * Math.Min(10, diffHeight);
                    multiplier = 1 - multiplier;
                    splineHandleOffset = (int)(splineHandleOffset * multiplier);
                }
                if (splineHandleOffset < 3)
                    splineHandleOffset = 3;

                int result = (int)(pathHeight * 0.075 + splineHandleOffset);

                return result;
            }

        }

        /// <summary>
        /// True when the start sits below the end's upper handle, so the curve loops back upward;
        /// with the example above 100 &gt; 300-40 is false.
        /// </summary>
        private bool IsPathInverted
        {
            get
            {
                bool result = false;

                if (StartPointOnDesignSurface.Y > (EndPointOnDesignSurface.Y - SplineHandleOffset))
                    result = true;

                return result;
            }
        }

        /// <summary>
        /// The 6-pixel width sets how thick the strip around the curve is, and so how wide the
        /// region that takes mouse clicks and paints.
        /// </summary>
        private Pen _widenPen = new Pen(Color.White, 6); 

        private Connection _connection;
        internal Connection Connection
        {
            get { return this._connection; }
            // Moves event subscriptions from the old connection to the new one, so a recycled
            // control never listens to a connection it no longer shows.
            set
            {
                if (this._connection != null)
                {
                    this._connection.Disconnecting -= Connection_Disconnecting;
                    this._connection.FollowedChanged -= this._connection_FollowedChanged;
                }

                this._connection = value;

                if (this._connection != null)
                {
                    this._connection.Disconnecting += new EventHandler(Connection_Disconnecting);
                    this._connection.FollowedChanged += new EventHandler(_connection_FollowedChanged);
                }
            }
        }
        private InputSocketControl _inputSocketControl;
        private InputSocketControl InputSocketControl
        {
            get { return this._inputSocketControl; }
            set { this._inputSocketControl = value; }
        }

        private OutputSocketControl _outputSocketControl;
        private OutputSocketControl OutputSocketControl
        {
            get { return this._outputSocketControl; }
            set { this._outputSocketControl = value; }
        }


        private Pen WidenPen
        {
            get { return this._widenPen; }
            set { this._widenPen = value; }
        }

        bool _isMouseOver;
        internal bool IsMouseOver
        {
            get { return this._isMouseOver; }
            set { this._isMouseOver = value; }
        }

        /// <summary>
        /// Throws at run time so that only the designer can call it; code must go through
        /// CreateControl.
        /// </summary>
        public ConnectionControl()
        {
            InitializeComponent();

            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
                return;
            else
                throw new InvalidOperationException("You should not be using this constructor in your code.  It is here for the Visual Studio designer only.  Use the ConnectionControl.CreateControl() method instead.");
        }

        private ConnectionControl(Connection connection, Point startPointOnDesignSurface, Point endPointOnDesignSurface)
        {
            InitializeComponent();

            Connection = connection;

            StartPointOnDesignSurface = startPointOnDesignSurface;
            EndPointOnDesignSurface = endPointOnDesignSurface;

        }

        /// <summary>
        /// A reused control gets new connection and points but no layout here; layout happens once
        /// it is added to a surface and becomes visible.
        /// </summary>
        public static ConnectionControl CreateControl(Connection connection, Point startPointOnDesignSurface, Point endPointOnDesignSurface)
        {
            ConnectionControl instance = null;

            if (ConnectionControlsRecycler.Count > 0)
            {
                instance = ConnectionControlsRecycler.Pop();

                instance.Connection = connection;
                instance.StartPointOnDesignSurface = startPointOnDesignSurface;
                instance.EndPointOnDesignSurface = endPointOnDesignSurface;
            }
            else
            {
                instance = new ConnectionControl(connection, startPointOnDesignSurface, endPointOnDesignSurface);
            }

            return instance;
        }

        /// <summary>
        /// Set while VisibleChanged runs, so the Hide and Show inside RefreshView do not start
        /// another layout from within that handler.
        /// </summary>
        private bool VisibleChangedReentry
        {
            get;
            set;
        }

        /// <summary>
        /// Hiding first keeps the old region from showing while bounds and region change; Show then
        /// raises VisibleChanged, which the reentry guard handles.
        /// </summary>
        private void RefreshView()
        {
            this.Hide();

            this.Left = Math.Min(StartPointOnDesignSurface.X, EndPointOnDesignSurface.X);
            // The top reaches up by the handle offset so an upward loop near the end point stays
            // inside the bounds.
            this.Top = Math.Min(StartPointOnDesignSurface.Y, EndPointOnDesignSurface.Y - SplineHandleOffset);
            this.Width = Math.Abs(EndPointOnDesignSurface.X - StartPointOnDesignSurface.X);
            this.Height = Math.Abs(EndPointOnDesignSurface.Y - StartPointOnDesignSurface.Y);

            if (IsPathInverted)
            {
                // An inverted path spans from the end's upper handle to the start's lower handle,
                // which can be taller than the gap between the two points.
                this.Height = Math.Abs((EndPointOnDesignSurface.Y - SplineHandleOffset) - (StartPointOnDesignSurface.Y + SplineHandleOffset));
            }

            System.Drawing.Drawing2D.GraphicsPath bezier = GetConnectionControlBezierPath();

            bezier.Widen(WidenPen);

            // The old region is kept until the new one is set and is only then disposed, so the
            // control never holds a disposed region.
            Region oldRegion = null;
            if (this.Region != null)
                oldRegion = this.Region;

            this.Region = new Region(bezier);

            if (oldRegion != null)
                oldRegion.Dispose();

            bezier.Dispose();

            this.Show();

        }

        private System.Drawing.Drawing2D.GraphicsPath GetConnectionControlBezierPath()
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // Uses control-local points, since the Region must be in client coordinates; both
            // handles are vertical, leaving the start downward and entering the end from above.
            path.AddBezier(new Point(StartPointOnConnectionControl.X, StartPointOnConnectionControl.Y), new Point(StartPointOnConnectionControl.X, StartPointOnConnectionControl.Y + SplineHandleOffset), new Point(EndPointOnConnectionControl.X, EndPointOnConnectionControl.Y - SplineHandleOffset), new Point(EndPointOnConnectionControl.X, EndPointOnConnectionControl.Y));

            return path;
        }

        /// <summary>
        /// Same curve as the clipping path but in design surface coordinates, with a new
        /// GraphicsPath for the caller to dispose.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath GetDesignSurfaceBezierPath()
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            path.AddBezier(new Point(StartPointOnDesignSurface.X, StartPointOnDesignSurface.Y), new Point(StartPointOnDesignSurface.X, StartPointOnDesignSurface.Y + SplineHandleOffset), new Point(EndPointOnDesignSurface.X, EndPointOnDesignSurface.Y - SplineHandleOffset), new Point(EndPointOnDesignSurface.X, EndPointOnDesignSurface.Y));

            return path;
        }

        /// <summary>
        /// Joining a ContainedDesignSurface hooks the Move events of the tasks owning both ends and
        /// looks up their socket controls; any other parent, including null, recycles the control.
        /// </summary>
        private void ConnectionControl_ParentChanged(object sender, EventArgs e)
        {
            if (this.Parent is ContainedDesignSurface)
            {
                TaskControl inputTaskControl = ((ContainedDesignSurface)this.Parent).GetTaskControlFromTask(this.Connection.Input.Parent);
                inputTaskControl.Move += new EventHandler(taskControl_Move);

                TaskControl outputTaskControl = ((ContainedDesignSurface)this.Parent).GetTaskControlFromTask(this.Connection.Output.Parent);
                outputTaskControl.Move += new EventHandler(taskControl_Move);

                this.InputSocketControl = ((ContainedDesignSurface)this.Parent).GetSocketControlFromInputOutputBase((InputOutputBase)this.Connection.Input) as InputSocketControl;
                this.OutputSocketControl = ((ContainedDesignSurface)this.Parent).GetSocketControlFromInputOutputBase((InputOutputBase)this.Connection.Output) as OutputSocketControl;
            }
            else
            {
                Recycle();
            }

        }

        /// <summary>
        /// Unsubscribing with a new delegate works because delegates with the same target and
        /// method compare equal. Setting Connection to null also drops the connection event
        /// handlers before the control goes back on the stack.
        /// </summary>
        private void Recycle()
        {
            TaskControl inputTaskControl = this.InputSocketControl.Parent as TaskControl;
            inputTaskControl.Move -= new EventHandler(taskControl_Move);

            TaskControl outputTaskControl = this.OutputSocketControl.Parent as TaskControl;
            outputTaskControl.Move -= new EventHandler(taskControl_Move);

            this.InputSocketControl = null;
            this.OutputSocketControl = null;

            StartPointOnDesignSurface = new Point(0, 0);
            EndPointOnDesignSurface = new Point(0, 0);

            this.Connection = null;

            ConnectionControlsRecycler.Push(this);
        }

        /// <summary>
        /// Fires for either task; the output socket is always the start and the input socket the
        /// end, whichever task moved.
        /// </summary>
        void taskControl_Move(object sender, EventArgs e)
        {
            StartPointOnDesignSurface = this.OutputSocketControl.OutputPointOnDesignSurface;
            EndPointOnDesignSurface = this.InputSocketControl.InputPointOnDesignSurface;

            RefreshView();
        }

        private void uxDisconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Connection.Disconnect();
        }

        /// <summary>
        /// Clearing Parent raises ParentChanged, which recycles this control before Disconnected is
        /// raised to listeners.
        /// </summary>
        private void Connection_Disconnecting(object sender, EventArgs e)
        {
            this.Parent = null;
            if (this.Disconnected != null)
                Disconnected(this, new EventArgs());
        }
        private void _connection_FollowedChanged(object sender, EventArgs e)
        {
            if (this.FollowedChanged != null)
                FollowedChanged(this, new EventArgs());
        }

        private void ConnectionControl_MouseEnter(object sender, EventArgs e)
        {
            IsMouseOver = true;
        }

        private void ConnectionControl_MouseLeave(object sender, EventArgs e)
        {
            IsMouseOver = false;
        }

        /// <summary>
        /// Only lays out when the control is shown on a parent; hide events and nested calls from
        /// RefreshView's own Hide and Show are skipped.
        /// </summary>
        private void ConnectionControl_VisibleChanged(object sender, EventArgs e)
        {
            if (VisibleChangedReentry == false)
            {
                try
                {
                    VisibleChangedReentry = true;
                    // Mono raises VisibleChanged while the control leaves the surface, with Parent
                    // already null; there is nothing to lay out against then.
                    if (this.Visible && this.Parent != null)
                    {
                        RefreshView();
                    }
                }
                finally
                {
                    VisibleChangedReentry = false;
                }

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxContextMenuStrip = new ContextMenuStrip(this.components);
            this.uxDisconnectToolStripMenuItem = new ToolStripMenuItem();
            this.uxContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxContextMenuStrip
            // 
            this.uxContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.uxDisconnectToolStripMenuItem});
            this.uxContextMenuStrip.Name = "uxContextMenuStrip";
            this.uxContextMenuStrip.Size = new Size(134, 26);
            // 
            // uxDisconnectToolStripMenuItem
            // 
            this.uxDisconnectToolStripMenuItem.Name = "uxDisconnectToolStripMenuItem";
            this.uxDisconnectToolStripMenuItem.Size = new Size(133, 22);
            this.uxDisconnectToolStripMenuItem.Text = "Disconnect";
            this.uxDisconnectToolStripMenuItem.Click += new EventHandler(this.uxDisconnectToolStripMenuItem_Click);
            // 
            // ConnectionControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.ContextMenuStrip = this.uxContextMenuStrip;
            this.MinimumSize = new Size(2, 0);
            this.Name = "ConnectionControl";
            this.Size = new Size(251, 147);
            this.VisibleChanged += new EventHandler(this.ConnectionControl_VisibleChanged);
            this.MouseLeave += new EventHandler(this.ConnectionControl_MouseLeave);
            this.ParentChanged += new EventHandler(this.ConnectionControl_ParentChanged);
            this.MouseEnter += new EventHandler(this.ConnectionControl_MouseEnter);
            this.uxContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
