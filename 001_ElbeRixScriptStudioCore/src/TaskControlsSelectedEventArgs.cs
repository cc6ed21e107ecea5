/*
 * Carries the list of selected task controls, set once by an internal constructor and readable
 * only within this assembly; the list is kept as given, not copied.
 */
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Connections;

namespace ElbeRix.ScriptStudio.Core
{
    public class TaskControlsSelectedEventArgs
    {
        private List<TaskControl> _taskControlsSelected;

        internal List<TaskControl> TaskControlsSelected
        {
            get { return _taskControlsSelected; }
            private set { _taskControlsSelected = value; }
        }

        internal TaskControlsSelectedEventArgs(List<TaskControl> taskControlsSelected) 
        {
            TaskControlsSelected = taskControlsSelected;
        }
    }
}
