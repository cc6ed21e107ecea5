/*
 * Contract for a runnable group of tasks. It holds the Tasks collection and the StartTasks list,
 * owns variables that are found by name or filtered by VariableScopes flags, logs on behalf of a
 * task, and records undo items. Listeners learn of changes to the task list and to local variables
 * through the two ListChanged events.
 */
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;

namespace ElbeRix.ScriptStudio.Core.Data
{
    public interface IProgramSnippet
    {
        event ListChangedEventHandler TaskListChanged;
        event ListChangedEventHandler LocalVariableListChanged;

        TaskCollection Tasks { get; }
        List<ITaskCore> StartTasks { get; }
        object RunSnippetSyncObject { get; }
        object SetVariable(string name, object newValue);
        void RemoveVariable(Variable variable);
        /// <summary>
        /// scopes is a flags value, so one call can ask for several levels, e.g.
        /// VariableScopes.Writable is Local | HigherLevel = 3.
        /// </summary>
        VariableCollection GetVariables(VariableScopes scopes);
        Variable GetVariable(string name);
        void Log(ITaskCore taskCore, string logText);
        void Reset();
        void InitializeContainerTasks(Program program);
        void CheckForCircularReference();
        ITaskCore GetTask(int taskID);
        bool HasErrors { get; }
        bool HasErrorsWithNotifyParent { get; }
        void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object redoObjectInstance, string redoMethodOrPropertyName, object[] redoArguments);
        /// <summary>
        /// Unlike the first overload, this one takes no redo target object and no member name, only
        /// redo arguments.
        /// </summary>
        void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object[] redoArguments);
        void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object undoArgument, object redoArgument);
    }
}
