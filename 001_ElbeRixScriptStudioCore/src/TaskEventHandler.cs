/*
 * Handler signature for events carrying TaskEventArgs, with the sender first.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate void TaskEventHandler(object sender, TaskEventArgs e);
}
