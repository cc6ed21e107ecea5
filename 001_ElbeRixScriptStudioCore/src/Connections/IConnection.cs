/*
 * Contract for one link that joins a single IOutput to a single IInput, each of which belongs to a
 * task.
 */
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    public interface IConnection
    {
        IInput Input { get; }
        IOutput Output { get; }
        void Disconnect();
        void Reset();
        bool Followed { get; set; }
    }
}
