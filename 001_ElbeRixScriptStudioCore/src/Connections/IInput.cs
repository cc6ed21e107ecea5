/*
 * Contract for a task's input socket. It knows its Parent task, keeps its connections in a
 * BindingList that raises ListChanged on each add or remove, and builds its own SocketControl.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    public interface IInput
    {
        BindingList<IConnection> Connections { get; }
        ITaskCore Parent { get; }
        void AddConnection(IConnection connection);
        void RemoveConnection(IConnection connection);
        SocketControl CreateControl();
    }
}
