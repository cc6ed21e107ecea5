using System;
using System.Collections.Generic;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core.Data;
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    /// <summary>
    /// Base for task sockets; each socket keeps the list of connections attached to it and belongs
    /// to one parent task.
    /// </summary>
    [Serializable]
    public abstract class InputOutputBase : ISerializable
    {
        #region Member Variables

        const string _version = "1";

        private NotifyingCollection<IConnection> _connections = new NotifyingCollection<IConnection>();

        #endregion

        #region Properties

        public NotifyingCollection<IConnection> Connections
        {
            get { return _connections; }
            protected set
            {
                // A list restored from a file is watched as the constructor's was.
                _connections = value;
                _connections.ListChanging += new ListChangedEventHandler(Connections_ListChanging);
            }
        }

        internal ITaskCore Parent
        {
            get { return _parent; }
            private set { _parent = value; }
        }

        internal object Tag { get { return _tag; } set { _tag = value; } }

        protected SocketControl Control
        {
            get { return _control; }
            set { _control = value; }
        }
        private ITaskCore _parent;
        private object _tag;
        private SocketControl _control;

        #endregion

        #region Constructors

        internal InputOutputBase(ITaskCore parent)
        {
            Parent = (TaskCore)parent;
            // Watches the list before it changes, so a reset can disconnect every connection while
            // the list still holds them.
            this.Connections.ListChanging += new ListChangedEventHandler(Connections_ListChanging);
        }
        void Connections_ListChanging(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType) // Shouldn't occur.
            {
                case ListChangedType.Reset:
                    // Copy the list.
                    List<Connection> connectionsCopy = new List<Connection>();
                    // Disconnecting edits this same list, so the items are copied first to avoid
                    // changing it while iterating.
                    foreach (Connection value in this.Connections)
                        connectionsCopy.Add(value);
                    // Disconnect, 
                    foreach (Connection value in connectionsCopy)
                        value.Disconnect();
                    break;

                case ListChangedType.PropertyDescriptorChanged:
                default:
                    // Any change kind not listed throws, so new list operations must be handled
                    // here explicitly.
                    throw new NotImplementedException();

                // Adds and removes go through AddConnection and RemoveConnection, which keep both
                // ends in step.
                case ListChangedType.ItemAdded: // Handled in methods AddConnection() and RemoveConnection(). Nothing to do.
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemChanged:
                    break;
            }
        }

        internal void AddConnection(IConnection connection)
        {
            // First remove any old connection between the same INPUT and OUTPUT pair.
            foreach (Connection value in this.Connections)
            {
                // A connection is identified by its input and output pair, so re-adding the same
                // pair replaces the old entry instead of doubling it.
                if (value.Input == connection.Input && value.Output == connection.Output) // This connection is in the way. Remove it.
                {
                    this.Connections.Remove(value);
                    // Breaking right after Remove also avoids iterating a list that was just
                    // modified.
                    break; // Should stop here - only one connection can be in the way.
                }
            }
            // Then add the new connection.
            this.Connections.Add(connection);
        }
        internal void RemoveConnection(IConnection connection)
        {
            foreach (Connection value in this.Connections)
            {
                // Check if value is the connection to be removed.
                if (value.Input == connection.Input && value.Output == connection.Output)
                {
                    // Removes the matched entry, also when another object with the same pair was
                    // passed.
                    this.Connections.Remove(value); // Remove the connection.
                    break;
                }
            }
        }

        #endregion

        #region ISerializable Members

        protected InputOutputBase(SerializationInfo info, StreamingContext context)
        {
            String version = info.GetString("InputOutputBaseVersion");
            // Unknown or newer versions are rejected instead of being read as a guess.
            switch (version)
            {
                case "1":
                    // Get Parent.
                    this.Parent = info.GetValue("Parent", typeof(TaskCore)) as TaskCore;
                    break;
                default:
                    throw new SerializationException("Version not recognized");// The case for unknown or newer versions.
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each class writes its own version key, so base and derived data can change
            // independently.
            const string VERSION = _version;

            // Standard serialization steps run before any value is added.
            ProgramSerialization.HandleStandardSerializationSteps(info, context);

            info.AddValue("InputOutputBaseVersion", VERSION);
            info.AddValue("Parent", this.Parent);
        }

        #endregion

        #region Create SocketControl

        public abstract SocketControl CreateControl();

        #endregion
    }
}
