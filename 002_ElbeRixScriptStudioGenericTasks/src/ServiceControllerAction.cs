/*
 * Actions on a service: start, stop, pause, continue, or read its status.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    public enum ServiceControllerAction
    {
        Start,
        Stop,
        Pause,
        Continue,
        GetStatus
    }
}
