/*
 * Represents one link between an input and an output, and keeps both endpoints' connection lists
 * in step with it. The Input and Output setters remove the connection from the old endpoint's list
 * and add it to the new one. They skip this while the serialization constructor runs, because the
 * endpoints restore their own lists from the stream. Creating or disconnecting records an entry on
 * the input's parent task. That entry names the opposite method as a string and passes the current
 * endpoints as arguments.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core.Data;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    [Serializable]
    internal class Connection : ISerializable, IConnection
    {
        #region Re-raised events

        internal event EventHandler Disconnecting;
        internal event EventHandler Disconnected;
        internal event EventHandler FollowedChanged;

        #endregion

        #region Member Variables

        const string _version = "1";

        /// <summary>
        /// True only inside the serialization constructor; the finally block there clears it even
        /// when the version check throws.
        /// </summary>
        private bool _deserializing;

        #endregion

        #region Properties

        private bool Deserializing
        {
            get { return _deserializing; }
            set { _deserializing = value; }
        }

        internal IInput Input
        {
            get { return _input; }
            // The old endpoint drops this connection before the new one adds it; setting null only
            // removes it, which is how Disconnect detaches.
            private set
            {
                // Manage the Connections list of _input.
                if (_input != null && !Deserializing) _input.RemoveConnection(this);
                _input = value;
                if (_input != null && !Deserializing) _input.AddConnection(this);
            }
        }
        internal IOutput Output
        {
            get { return _output; }
            private set
            {
                // Manage the Connections list of _output.
                if (_output != null && !Deserializing) _output.RemoveConnection(this);
                _output = value;
                if (_output != null && !Deserializing) _output.AddConnection(this);
            }
        }
        internal bool Followed
        {
            get { return _followed; }
            set
            {
                bool oldValue = _followed;
                _followed = value;
                // Raised only on a real change: setting true twice in a row raises the event once.
                if (_followed != oldValue && FollowedChanged != null)
                    FollowedChanged(this, new EventArgs());
            }
        }
        private IInput _input;
        private IOutput _output;
        private bool _followed;

        #endregion

        #region Constructors

        internal Connection(IInput input, IOutput output)
        {
            CommonConstructor();
            // Throws DuplicateConnectionException when the output already holds a connection to
            // the same input; it runs before the setters, so a rejected pair leaves both endpoint
            // lists untouched.
            VerifyNoDuplicateConnections(input, output);
            this.Input = input;
            this.Output = output;
            // The entry names Disconnect and SetInputAndOutput as strings, so renaming either
            // method means changing these strings too.
            input.Parent.AddUndoItem("Add Connection", this, "Disconnect", null, this, "SetInputAndOutput", new object[] { this.Input, this.Output });
        }
        void VerifyNoDuplicateConnections(IInput input, IOutput output)
        {
            foreach (IConnection value in output.Connections)
            {
                if (value.Input == input) throw new DuplicateConnectionException();
                // The case where value.Output == output should be OK - because the original inserted connection can be on the way. The code in AddConnection manages this.
            }
        }
        void CommonConstructor()
        {
            // Nothing to do.
        }
        /// <summary>
        /// Not called directly in this class; the undo entries refer to it by name. It repeats the
        /// constructor's check and setters but records no entry.
        /// </summary>
        private void SetInputAndOutput(IInput input, IOutput output)
        {
            CommonConstructor();
            VerifyNoDuplicateConnections(input, output);
            this.Input = input;
            this.Output = output;
        }

        #endregion

        #region ISerializable Members

        protected Connection(SerializationInfo info, StreamingContext context)
        {
            try
            {
                this.Deserializing = true;
                CommonConstructor();
                // Only version 1 is read; any other value throws SerializationException.
                String version = info.GetString("ConnectionVersion");
                switch (version)
                {
                    case "1":
                        this.Input = info.GetValue("Input", typeof(IInput)) as IInput;
                        this.Output = info.GetValue("Output", typeof(IOutput)) as IOutput;
                        break;
                    default:
                        throw new SerializationException("Version not recognized"); // The case for unknown or newer versions.
                }
            }
            finally
            {
                this.Deserializing = false;
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Must match the only version the serialization constructor accepts.
            const string VERSION = _version;

            ProgramSerialization.HandleStandardSerializationSteps(info, context);

            info.AddValue("ConnectionVersion", VERSION);
            info.AddValue("Input", this.Input);
            info.AddValue("Output", this.Output);
        }

        #endregion

        #region Disconnect

        internal void Disconnect()
        {
            // Recorded first, while Input and Output are still set, because the parent task and
            // the saved endpoints both come from them; calling this on a connection whose Input is
            // already null throws here.
            this.Input.Parent.AddUndoItem("Delete Connection", this, "SetInputAndOutput", new object[] { this.Input, this.Output }, this, "Disconnect", null);
            if (Disconnecting != null)
                Disconnecting(this, new EventArgs());
            // Clearing both setters removes this connection from both endpoints' lists, between
            // the Disconnecting and Disconnected events.
            this.Input = null;
            this.Output = null;
            if (Disconnected != null)
                Disconnected(this, new EventArgs());
        }

        #endregion

        #region Reset

        internal void Reset()
        {
            this.Followed = false;
        }

        #endregion

        #region IConnection Members

        IInput IConnection.Input { get { return this.Input; } }
        IOutput IConnection.Output { get { return this.Output; } }
        void IConnection.Disconnect() { this.Disconnect(); }
        bool IConnection.Followed
        {
            get { return this.Followed; }
            set { this.Followed = value; }
        }
        void IConnection.Reset() { this.Reset(); }

        #endregion
    }
}
