using System;
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Data
{
    /// <summary>
    /// The copied tasks put on the clipboard by Copy and Cut and read back by Paste.
    /// </summary>
    [Serializable]
    internal class ClipboardData
    {
        private List<TaskCore> _tasks;

        internal List<TaskCore> Tasks
        {
            get { return _tasks; }
        }

        internal ClipboardData(List<TaskCore> tasks)
        {
            _tasks = tasks;
        }
    }
}
