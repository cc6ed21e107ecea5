/*
 * Event data carrying one task to handlers; the constructor sets it once and it can't be changed
 * from outside afterward.
 */
using System;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core
{
    public class TaskEventArgs : EventArgs
    {
        private ITaskCore _task;

        public ITaskCore Task
        {
            get { return _task; }
            private set { _task = value; }
        }

        public TaskEventArgs(ITaskCore task) : base()
        {
            Task = task;
        }
    }
}
