/*
 * Input side of a socket pair: it exposes InputOutputBase's shared connection-list logic through
 * IInput and adds its own serialization layer and control creation. Serializing writes the base
 * keys first, then an input version and the connection list. The restoring constructor reads them
 * back in the same split, with the base part first.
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
    internal class Input : InputOutputBase, ISerializable, IInput
    {
        #region Member Variables

        const string _version = "1";

        #endregion

        #region IInput Members

        /// <summary>
        /// The base constructor stores Parent and starts watching the new, empty connection list.
        /// </summary>
        internal Input(ITaskCore parent) : base(parent) { }

        BindingList<IConnection> IInput.Connections // Covariant type override is not supported in C#, so implement the interface explicitly.
        {
            get { return this.Connections; }
        }
        ITaskCore IInput.Parent
        {
            get { return Parent; }
        }
        void IInput.AddConnection(IConnection connection)
        {
            // Any entry with the same input and output pair is removed before adding, so re-adding
            // replaces an entry rather than duplicating it.
            AddConnection(connection);
        }
        void IInput.RemoveConnection(IConnection connection)
        {
            RemoveConnection(connection);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// The base constructor runs first and restores Parent; an InputVersion other than 1 throws
        /// only after that.
        /// </summary>
        protected Input(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            String version = info.GetString("InputVersion");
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

            // Serialize Input.
            info.AddValue("InputVersion", VERSION);
            // The key names written here must match the ones read in the restoring constructor.
            info.AddValue("Connections", this.Connections);
        }

        #endregion

        #region Create SocketControl

        /// <summary>
        /// Builds the InputSocketControl on the first call and caches it; later calls return that
        /// same control.
        /// </summary>
        public override SocketControl CreateControl()
        {
            SocketControl control = Control;
            if (control == null)
            {
                control = new InputSocketControl(this);
                Control = control;
            }
            return control;
        }

        #endregion
    }
}
