namespace ElbeRix.ScriptStudio.Core.Tasks
{
    /// <summary>
    /// Task logic of a task that owns a nested snippet; the design surface gives such a task a
    /// ContainerTaskCore.
    /// </summary>
    public interface IContainerTaskImplementation : ITaskImplementation
    {
    }
}
