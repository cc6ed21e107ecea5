/*
 * Contract for the state and services of one task in a flow: identity and name, error and run
 * settings, last RunResult and Exception, position on the surface, input and output sockets,
 * expression evaluation, logging, variable access, undo recording and tooltips. The task's own
 * behaviour sits behind TaskImplementation, an ITaskImplementation whose Initialize takes an
 * ITaskCore.
 */
using System;
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Expressions;
using System.Drawing;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Connections;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    public interface ITaskCore
    {
        ITaskImplementation TaskImplementation { get; }
        int ID { get; }
        string Name { get; set; }
        bool StopOnError { get; set; }
        string Condition { get; set; }
        RunResult RunResult { get; set; }
        bool CreateErrorOutputSocket { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from any real finish time.
        /// </summary>
        DateTime? TimeFinished { get; set; }
        Exception Exception { get; set; }
        bool Disable { get; set; }
        /// <summary>
        /// Location is a PointF, so positions may be fractional. ZoomFactor is also fractional and
        /// is read-only to callers.
        /// </summary>
        PointF Location { get; set; }
        float ZoomFactor { get; }
        IInput AddNewInput();
        IOutput AddNewOutput();
        /// <summary>
        /// Removes by position in Inputs, whereas IInput.RemoveConnection removes by object
        /// reference.
        /// </summary>
        void RemoveInput(int index);
        void RemoveOutput(int index);
        NotifyingCollection<IInput> Inputs { get; }
        NotifyingCollection<IOutput> Outputs { get; }
        T EvaluateExpression<T>(string expression);
        List<string> HiddenProperties { get; }
        void Log(string logText);
        void Log(string format, params object[] args);
        void Invalidate();
        void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object redoObjectInstance, string redoMethodOrPropertyName, object[] redoArguments);
        void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object[] undoArguments, object[] redoArguments);
        void AddUndoItem(string displayText, object undoObjectInstance, string undoMethodOrPropertyName, object undoArgument, object redoArgument);
        void AddUndoPropertyChangedItem(string propertyName, object undoObjectInstance, object previousValue, object newValue);
        void BeginUndoChain(string displayText);
        void EndUndoChain(string displayText);
        object SetVariable(string name, object newValue);
        /// <summary>
        /// Takes a name, unlike IProgramSnippet.RemoveVariable, which takes a Variable.
        /// </summary>
        void RemoveVariable(string name);
        VariableCollection GetVariables(VariableScopes scopes);
        Variable GetVariable(string name);
        string GetToolTip();
        void SetToolTip(string message, string title, ToolTipIcon icon);
    }
}
