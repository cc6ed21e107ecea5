/*
 * Runs a snippet under a parent task path, synchronously or asynchronously, and returns a list of
 * threads.
 */
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Data;

namespace ElbeRix.ScriptStudio.Core.Runtime
{
    public interface IProgramEngine
    {
        List<System.Threading.Thread> RunSnippet(IProgramSnippet snippet, string parentTaskPath, bool asynchronous);
    }
}
