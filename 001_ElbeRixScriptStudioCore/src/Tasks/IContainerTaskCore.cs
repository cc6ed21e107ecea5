/*
 * A task core that also exposes a nested IProgramSnippet of its own.
 */
using ElbeRix.ScriptStudio.Core.Data;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    public interface IContainerTaskCore : ITaskCore
    {
        IProgramSnippet ChildSnippet { get; }
    }
}
