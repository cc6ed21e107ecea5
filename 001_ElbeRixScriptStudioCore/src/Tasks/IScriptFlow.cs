/*
 * Exposes a task's NextConnections as a list of IConnection.
 */
using System.Collections.Generic;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    public interface IScriptFlow
    {
        List<Connections.IConnection> NextConnections { get; }
    }
}
