/*
 * Socket on a task control for one of the task's inputs, acting as both drag source and drop
 * target for wiring connections. Pressing the left button starts a drag of the input object
 * itself. Dropping an output from a different task builds a Connection and hands it to
 * ConnectionCreated subscribers, and a duplicate pair is reported in a message box.
 * InputPointOnDesignSurface gives the point, in design surface coordinates, where a connection
 * line should end.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Design;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    partial class InputSocketControl : SocketControl
    {
        #region Public interface
        #region Events
        /// <summary>
        /// Raised with each newly built connection; with no subscribers the connection is built and
        /// then discarded.
        /// </summary>
        internal event ConnectionCreatedEventHandler ConnectionCreated;
        #endregion Events

        #region Properties
        internal IInput Input
        {
            get { return InputOrOutput as IInput; }
            // The setter casts to the concrete Input class, so any other IInput implementation
            // throws InvalidCastException.
            set { InputOrOutput = (Connections.Input)value; }
        }

        internal System.Drawing.Point InputPointOnDesignSurface
        {
            // Requires the socket to sit in a TaskControl whose parent is a
            // ContainedDesignSurface; otherwise one of the casts yields null and the getter fails
            // on a null reference.
            get
            {
                // Get location of the control's top-left corner.
                System.Drawing.Point locationOnScreen = PointToScreen(Location);

                // Convert location to x-location relative to DesignSurface.
                ContainedDesignSurface designSurface = Parent.Parent as ContainedDesignSurface;
                // PointToScreen of Location counts the offset twice; once is removed, so the y
                // coordinate stays at the socket's top edge, where the arrow should arrive.
                locationOnScreen.Offset(-Location.X, -Location.Y);
                System.Drawing.Point locationOnDesignSurface = designSurface.PointToClient(locationOnScreen);

                // Offset so that we get the location halfway along the x-dimension
                // of the socket control.
                locationOnDesignSurface.Offset(Width / 2, 0);

                // Tweak so that it's a nice pretty arrow.
                TaskControl taskControl = Parent as TaskControl;
                // Example: for the 20 by 20 socket the designer sets up, the point lies 10 pixels
                // right of the socket's top-left corner, and the task control's own horizontal and
                // vertical tweaks are then added.
                locationOnDesignSurface.Offset(taskControl.InputConnectionLineHorizontalOffset, taskControl.InputConnectionLineVerticalOffset);

                return locationOnDesignSurface;
            }
        }
        #endregion Properties

        public InputSocketControl()
        {
            // Designer support only.
            InitializeComponent();
        }
        #endregion Public interface

        internal InputSocketControl(IInput input) 
            : base((InputOutputBase)input)
        {
            InitializeComponent();
        }

        #region Event handlers
        /// <summary>
        /// Accepts the drag only when Copy is the sole allowed effect and the data holds an Output
        /// belonging to another task, so a task cannot be wired to itself; in every other case the
        /// effect stays None.
        /// </summary>
        void InputSocketControl_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                // The lookup key is the Output type's full name, the format under which DoDragDrop
                // stores the object an output socket drags.
                IOutput dragSource = e.Data.GetData(typeof(Output).FullName) as IOutput;
                if (dragSource != null && dragSource.Parent != Input.Parent)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        private void InputSocketControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Passes the input object itself as drag data, which an output socket then looks
                // up under the Input type's full name.
                this.DoDragDrop(this.Input, System.Windows.Forms.DragDropEffects.Copy);
            }
        }

        private void InputSocketControl_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (e.AllowedEffect == DragDropEffects.Copy)
            {
                // Repeats the DragEnter checks on the dropped data before anything is built.
                IOutput dragSource = e.Data.GetData(typeof(Output).FullName) as IOutput;
                if (dragSource != null && dragSource.Parent != Input.Parent)
                {
                    try
                    {
                        AcceptNewConnection(dragSource);
                    }
                    catch (DuplicateConnectionException)
                    {
                        // A duplicate-connection exception thrown anywhere inside
                        // AcceptNewConnection, including inside a ConnectionCreated handler,
                        // becomes a message box instead of escaping the drop.
                        MessageBox.Show("There is already a connection between these two input/output sockets.  You can only have a single connection between two given input/output sockets.",
                            "Create Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        #endregion Event handlers

        #region Implementation
        private void AcceptNewConnection(IOutput fromOutputCore)
        {

            // The connection is built input first, output second, the same order
            // OutputSocketControl uses, so both drag directions give the same shape.
            IConnection connection = new Connection(Input, fromOutputCore);

            if (ConnectionCreated != null)
            {
                ConnectionCreatedEventArgs eventArgs = new ConnectionCreatedEventArgs(connection);
                ConnectionCreated(this, eventArgs);
            }
        }
        #endregion Implementation
    }
}
