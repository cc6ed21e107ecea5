/*
 * Handler signature for events carrying TaskControlsSelectedEventArgs, with the sender first.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate void TaskControlsSelectedEventHandler(object sender, TaskControlsSelectedEventArgs e);
}
