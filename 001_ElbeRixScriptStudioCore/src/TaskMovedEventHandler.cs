/*
 * Internal handler whose sender is typed TaskControl rather than object.
 */
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core
{
    internal delegate void TaskMovedEventHandler(TaskControl sender, TaskMovedEventArgs e);
}
