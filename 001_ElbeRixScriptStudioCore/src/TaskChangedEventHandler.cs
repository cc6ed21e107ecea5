/*
 * Handler signature for events carrying TaskChangedEventArgs, with the sender first.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate void TaskChangedEventHandler(object sender, TaskChangedEventArgs e);
}
