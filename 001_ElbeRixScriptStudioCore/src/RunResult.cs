/*
 * Outcome states of a task run. None is 0, the default.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public enum RunResult
    {
        None,
        Running,
        SucceededTrue,
        SucceededFalse,
        Disabled,
        Failed
    }
}
