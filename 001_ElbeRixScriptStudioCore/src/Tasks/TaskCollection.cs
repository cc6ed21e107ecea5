using System;
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    /// <summary>
    /// The tasks of one program snippet.
    /// </summary>
    [Serializable]
    public class TaskCollection : BindingList<TaskCore>
    {
    }
}
