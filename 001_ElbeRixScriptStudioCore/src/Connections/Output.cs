/*
 * Output counterpart of Input: it wraps InputOutputBase the same way, behind IOutput, with an
 * output-specific version key and socket control. Connection calls AddConnection and
 * RemoveConnection through IOutput whenever its Output property changes outside deserialization.
 */
using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Security.Permissions;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    [Serializable]
    internal class Output : InputOutputBase, ISerializable, IOutput
    {
        #region Member Variables

        const string _version = "1";

        #endregion

        #region IOutput Members

        internal Output(ITaskCore parent) : base(parent) { }

        /// <summary>
        /// Implemented explicitly because the interface's list type differs from the base
        /// property's NotifyingCollection type.
        /// </summary>
        BindingList<IConnection> IOutput.Connections
        {
            get { return this.Connections; }
        }
        ITaskCore IOutput.Parent
        {
            get { return Parent; }
        }
        void IOutput.AddConnection(IConnection connection)
        {
            AddConnection(connection);
        }
        void IOutput.RemoveConnection(IConnection connection)
        {
            // Matches by input and output pair rather than by reference, and removes at most the
            // first match.
            RemoveConnection(connection);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Reads OutputVersion after the base has restored Parent; any value other than 1 throws
        /// SerializationException.
        /// </summary>
        protected Output(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            String version = info.GetString("OutputVersion");
            switch (version)
            {
                case "1":
                    // The restored list replaces the one made in the base constructor; the setter
                    // attaches the ListChanging handler to it.
                    this.Connections = info.GetValue("Connections", typeof(NotifyingCollection<IConnection>)) as NotifyingCollection<IConnection>;
                    break;
                default:
                    throw new SerializationException("Version not recognized");// The case for unknown or newer versions.
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            const string VERSION = _version;

            ProgramSerialization.HandleStandardSerializationSteps(info, context);

            // Serialize base class InputOutputBase.
            base.GetObjectData(info, context);

            // Serialize Output.
            info.AddValue("OutputVersion", VERSION);
            // Writes the same key names that the restoring constructor reads.
            info.AddValue("Connections", this.Connections);
        }

        #endregion

        #region Create SocketControl

        /// <summary>
        /// Created lazily: an OutputSocketControl is built on the first call and reused after that.
        /// </summary>
        public override SocketControl CreateControl()
        {
            SocketControl control = Control;
            if (control == null)
            {
                control = new OutputSocketControl(this);
                Control = control;
            }
            return control;
        }

        #endregion
    }
}
