/*
 * Lets a task run its child snippet through a given IProgramEngine and parent path.
 */
using ElbeRix.ScriptStudio.Core.Runtime;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    public interface IChildrenScriptFlow
    {
        void RunChildSnippet(IProgramEngine engine, string parentTaskPath);
    }
}
