/*
 * Two policies for a task's inputs. WaitForAllInputs is 0, so it is the default value.
 */
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    public enum InputConnectionsBehavior
    {
        [Description("Wait For All Inputs")]
        WaitForAllInputs,
        [Description("Proceed After Each Input")]
        ProceedAfterEachInput
    }
}
