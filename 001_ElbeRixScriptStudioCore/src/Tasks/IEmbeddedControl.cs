/*
 * Contract for a control that is bound to a task implementation through SetTask.
 */
namespace ElbeRix.ScriptStudio.Core.Tasks
{
    public interface IEmbeddedControl
    {
        void SetTask(ITaskImplementation task);
        void ResetChildrenToOriginalSizeAndPosition(ITaskImplementation task);
    }
}
