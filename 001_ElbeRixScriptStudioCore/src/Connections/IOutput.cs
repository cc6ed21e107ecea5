/*
 * Contract for a task's output socket, with the same members as IInput: the Parent task, a
 * BindingList of connections that raises ListChanged, add and remove, and its own SocketControl.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    public interface IOutput
    {
        BindingList<IConnection> Connections { get; }
        ITaskCore Parent { get; }
        void AddConnection(IConnection connection);
        void RemoveConnection(IConnection connection);
        SocketControl CreateControl();
    }
}
