/*
 * Returns a bool. With several subscribers, only the last handler's result comes back.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate bool VariableEventHandler(object sender, VariableEventArgs e);
}
