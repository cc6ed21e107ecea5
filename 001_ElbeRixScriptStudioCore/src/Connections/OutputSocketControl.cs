/*
 * Counterpart of the input socket for one of a task's outputs. A left-button press drags the
 * output object. Dropping an Input from a different task builds a Connection and raises it through
 * ConnectionCreated, and a duplicate pair is reported in a message box. OutputPointOnDesignSurface
 * gives the start point for connection lines, at the socket's bottom centre rather than the top
 * centre used for inputs.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Design;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    partial class OutputSocketControl : SocketControl
    {
        #region Public interface
        #region Events
        internal event ConnectionCreatedEventHandler ConnectionCreated;
        #endregion Events

        #region Properties
        internal IOutput Output
        {
            get { return InputOrOutput as IOutput; }
            // The setter casts to the concrete Output class, so other IOutput implementations
            // throw InvalidCastException.
            set { InputOrOutput = (Connections.Output)value; }
        }

        /// <summary>
        /// Needs the same parent chain as the input socket, a TaskControl inside a
        /// ContainedDesignSurface, or the casts below yield null.
        /// </summary>
        internal System.Drawing.Point OutputPointOnDesignSurface
        {
            get
            {
                System.Drawing.Point locationOnScreen = PointToScreen(Location);

                ContainedDesignSurface designSurface = Parent.Parent as ContainedDesignSurface;

                // PointToScreen of Location counts the control's offset twice; subtracting it once
                // leaves the socket's own top-left corner in screen coordinates.
                locationOnScreen.Offset(-Location.X, -Location.Y);

                System.Drawing.Point locationOnDesignSurface = designSurface.PointToClient(locationOnScreen);

                // Example: for a 20 by 20 socket this moves the point by (10, 20), to the middle
                // of the bottom edge.
                locationOnDesignSurface.Offset(Width / 2, Height);

                TaskControl taskControl = Parent as TaskControl;
                locationOnDesignSurface.Offset(taskControl.OutputConnectionLineHorizontalOffset, taskControl.OutputConnectionLineVerticalOffset);

                return locationOnDesignSurface;
            }
        }
        #endregion Properties

        public OutputSocketControl()
        {
            // Designer support only.
            InitializeComponent();
        }
        #endregion Public interface

        internal OutputSocketControl(IOutput output) 
            : base((InputOutputBase)output)
        {
            InitializeComponent();
        }

        #region Event handlers
        void OutputSocketControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                // Only data stored under the Input type's full name counts, which is what an input
                // socket's MouseDown supplies.
                IInput dragSource = e.Data.GetData(typeof(Input).FullName) as IInput;
                if (dragSource != null && dragSource.Parent != Output.Parent)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        private void OutputSocketControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.DoDragDrop(this.Output, System.Windows.Forms.DragDropEffects.Copy);
            }
        }

        private void OutputSocketControl_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                IInput dragSource = e.Data.GetData(typeof(Input).FullName) as IInput;
                if (dragSource != null && dragSource.Parent != Output.Parent)
                {
                    try
                    {
                        AcceptNewConnection(dragSource);
                    }
                    catch (DuplicateConnectionException)
                    {
                        MessageBox.Show("There is already a connection between these two input/output sockets.  You can only have a single connection between two given input/output sockets.",
                            "Create Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        #endregion Event handlers

        #region Implementation
        private void AcceptNewConnection(IInput fromInputCore)
        {

            // Argument order is input then output even though this side holds the output, so a
            // connection looks the same whichever socket started the drag.
            IConnection connection = new Connection(fromInputCore, Output);

            if (ConnectionCreated != null)
            {
                ConnectionCreatedEventArgs eventArgs = new ConnectionCreatedEventArgs(connection);
                ConnectionCreated(this, eventArgs);
            }
        }
        #endregion Implementation
    }
}
