/*
 * A container task for the script designer that loops over a collection and runs its child snippet
 * once per item, writing the item into a named loop variable before each run. CollectionType picks
 * the collection kind: any IEnumerable, a DataTable whose rows also expose each column as a
 * variable, or a FileSystemUtility converted to a list of strings. RunChildSnippet validates the
 * settings, then dispatches to one of two ForEach overloads. These run the children serially or
 * asynchronously, optionally join the returned threads, and remove the loop variable when it was
 * created during the run. The property setters record undo items through TaskCore, so TaskCore
 * must be set by Initialize or deserialization before they are used.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Runtime;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors;
using ElbeRix.ScriptStudio.GenericTasks.IO;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    [Serializable]
    public class ForEachTask : IContainerTaskImplementation, ITaskImplementation, ISerializable, IChildrenScriptFlow, ICollectionVariableEditorSubject
    {
        /// <summary>
        /// Version tag written by GetObjectData and matched in the deserializing constructor. Any
        /// other stored value makes loading throw SerializationException.
        /// </summary>
        private const string _version = "1";

        /// <summary>
        /// Set by Initialize or restored from the stream. Every undo-recording setter dereferences
        /// it.
        /// </summary>
        internal IContainerTaskCore TaskCore { get; set; }
        #region IContainerTaskImplementation Properties

        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "For Each"; }
        }

        [Browsable(false)]
        public string TreePath
        {
            get { return "Program Flow"; }
        }

        #endregion

        #region Properties

        private CollectionType _collectionType;
        /// <summary>
        /// Gets or sets the type of the collection.
        /// </summary>
        /// <value>The type of the collection.</value>
        [Description("The type of collection that will be looped through.  This propert must be set to something other than its default value of 'None'.")]
        [Editor(typeof(EnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Collection Type")]
        [Category("Behavior")]
        public CollectionType CollectionType
        {
            get { return _collectionType; }
            set
            {

                // Before switching, the current CollectionObject is parked in the backing field
                // for the old type. Going from DataTable to Files and back therefore restores the
                // same table rather than the empty default.
                switch (_collectionType)
                {
                    case CollectionType.DataTable:
                        DataTable = (DataTable)this.CollectionObject;
                        break;

                    case CollectionType.Files:
                        FileSystemUtility = (FileSystemUtility)this.CollectionObject;
                        break;

                    case CollectionType.None:
                    case CollectionType.IEnumerableObject:
                        break;

                    default:
                        throw new NotImplementedException();
                }

                // The undo item records the old and new type before the new type's object is
                // swapped in.
                TaskCore.AddUndoPropertyChangedItem("CollectionType", this, _collectionType, value);
                _collectionType = value;

                switch (value)
                {
                    case CollectionType.None:
                        throw new InvalidOperationException("You must select a 'Collection Type' for this task to function properly.");

                    case CollectionType.IEnumerableObject:
                        // This type has no stored object, so the collection starts empty and
                        // ValidateProperties rejects it until something assigns one.
                        this.CollectionObject = null;
                        break;

                    case CollectionType.DataTable:
                        // Reinstates the table parked for this type, or the empty default on first
                        // use.
                        this.CollectionObject = DataTable;
                        break;

                    case CollectionType.Files:
                        this.CollectionObject = FileSystemUtility;
                        break;

                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Gets or sets the collection object.
        /// </summary>
        /// <value>The collection object.</value>
        [Description("The collection that will be looped through.  This property is typically provided by a variable in the 'Expressions' property.  However, certain collection types can be edited directly through this property.")]
        [Category("Behavior")]
         [Editor(typeof(CollectionVariableEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Collection")]
        public object CollectionObject
        {
            get { return _collectionObject; }
            set { _collectionObject = value; }
        }
        private object _collectionObject;

        [Browsable(false)]
        private FileSystemUtility FileSystemUtility
        {
            get { return _fileSystemUtility; }
            set { _fileSystemUtility = value; }
        }
        /// <summary>
        /// Default file source used the first time Files is chosen. Afterwards it holds whatever
        /// object was in use when the type was switched away from Files.
        /// </summary>
        private FileSystemUtility _fileSystemUtility = new FileSystemUtility("", "*.*", true);

        [Browsable(false)]
        private DataTable DataTable
        {
            get { return _dataTable; }
            set { _dataTable = value; }
        }
        /// <summary>
        /// Empty table used the first time DataTable is chosen. It is kept across type switches in
        /// the same way.
        /// </summary>
        private DataTable _dataTable = new DataTable();

        [ExpressionOverrideAllowed(false)]
        [DisplayName("Loop Variable")]
        [Description("The name of a variable that will contain the value of each item in the collection as the task loops.  Reference this variable in this task's subtasks to process each item in the collection.")]
        [Category("Behavior")]
        [Editor(typeof(VariableEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LoopVariableName
        {
            get { return _loopVariableName; }
            set
            {
                // Each change is recorded as an undo item with its old and new value before it is
                // stored.
                TaskCore.AddUndoPropertyChangedItem("LoopVariableName", this, _loopVariableName, value);
                _loopVariableName = value;
            }
        }
        private string _loopVariableName;

        [DisplayName("Loop Asynchronously")]
        [Category("Behavior")]
        [Description("When false (the default), each item in the collection will be processed one at a time, serially.  When true, every item in the collection will be processed simultaneously on separate threads.")]
        public bool LoopAsynchronously
        {
            get { return _loopAsynchronously; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("LoopAsynchronously", this, _loopAsynchronously, value);
                _loopAsynchronously = value;
            }
        }
        private bool _loopAsynchronously;

        [Category("Behavior")]
        [DisplayName("Wait For Async Completion")]
        [Description("When true (the default), the program will wait until all items in the collection are processed before proceeding to the next task.  Note that this property is only used when the 'LoopAsynchronously' property is set to true.")]
        public bool WaitForAsyncCompletion
        {
            get { return _waitForAsyncCompletion; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("WaitForAsyncCompletion", this, _waitForAsyncCompletion, value);
                _waitForAsyncCompletion = value;
            }
        }
        /// <summary>
        /// Defaults to true. It is only consulted when LoopAsynchronously is true, both for joining
        /// threads and for deciding whether the loop variable is removed.
        /// </summary>
        private bool _waitForAsyncCompletion = true;

        #endregion

        public ForEachTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {

        }

        // The special constructor is used to deserialize values.
        protected ForEachTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();

            // The version is read first and decides how the remaining keys are read.
            string version = info.GetString("ForEachTaskVersion");

            switch (version)
            {
                case _version:

                    // TaskCore is restored first because the LoopVariableName, LoopAsynchronously
                    // and WaitForAsyncCompletion setters below record undo items through it.
                    TaskCore = (IContainerTaskCore)info.GetValue("TaskCore", typeof(IContainerTaskCore));

                    // The field is assigned directly, which skips the setter's undo record and
                    // object swapping. The per-type backing fields keep their defaults, and only
                    // CollectionObject is restored.
                    _collectionType = (CollectionType)info.GetValue("CollectionType", typeof(CollectionType));
                    this.CollectionObject = info.GetValue("Collection", typeof(object));
                    LoopVariableName = info.GetString("LoopVariableName");
                    LoopAsynchronously = info.GetBoolean("LoopAsynchronously");
                    WaitForAsyncCompletion = info.GetBoolean("WaitForAsyncCompletion");

                    break;

                default:
                    // Unknown versions are rejected rather than partially read.
                    throw new System.Runtime.Serialization.SerializationException("Version not recognized");
            }
        }

        // The ISerializable implementation serializes the values.
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key names here must match those read in the deserializing constructor.
            info.AddValue("ForEachTaskVersion", _version);

            info.AddValue("TaskCore", this.TaskCore);
            info.AddValue("CollectionType", this.CollectionType);
            info.AddValue("Collection", this.CollectionObject);
            info.AddValue("LoopVariableName", LoopVariableName);
            info.AddValue("LoopAsynchronously", LoopAsynchronously);
            info.AddValue("WaitForAsyncCompletion", WaitForAsyncCompletion);
        }

        // These methods are not relevant to container tasks, which are handled specially during
        // script execution.
        #region ITask Members

        public void Run()
        {
        }

        #endregion

        #region ITaskImplementation Members

        public void Initialize(ITaskCore taskCore)
        {
            // The cast requires the supplied core to be an IContainerTaskCore. The ChildSnippet
            // and StopOnError values used in the loops come from it.
            TaskCore = (IContainerTaskCore)taskCore;
        }

        public void Reset()
        {
        }

        #endregion

        #region IChildrenScriptFlow Members

        public void RunChildSnippet(IProgramEngine engine, string parentTaskPath)
        {
            // Validation runs first, so each case below can cast CollectionObject without further
            // checks.
            ValidateProperties();

            switch (this.CollectionType)
            {
                case CollectionType.None:
                    throw new System.InvalidOperationException("You must select a 'Collection Type' for this task to function properly.");

                case CollectionType.IEnumerableObject:
                    ForEach(engine, parentTaskPath, (System.Collections.IEnumerable)this.CollectionObject);
                    break;

                case CollectionType.DataTable:
                    // Dispatches to the DataTable overload so each row also publishes its column
                    // variables.
                    DataTable table = (DataTable)(this.CollectionObject);
                    ForEach(engine, parentTaskPath, table);
                    break;

                case CollectionType.Files:
                    FileSystemUtility utility = (FileSystemUtility)this.CollectionObject;
                    // The FileSystemUtility is turned into a list of strings by an explicit
                    // conversion, then looped like any IEnumerable.
                    List<string> list = (List<string>)utility;
                    ForEach(engine, parentTaskPath, list);
                    break;

                default:
                    break;
            }
        }

        private void ValidateProperties()
        {
            // The null check comes before the type switch, so a None type with no object reports
            // the null message rather than the type message.
            if (this.CollectionObject == null)
            {
                string message = "The 'Collection Object' property is null, but must have a value for this task to function properly.";
                throw new InvalidOperationException(message);
            }

            switch (this.CollectionType)
            {
                case CollectionType.None:
                    throw new System.InvalidOperationException("'Collection Type' is invalid.");

                case CollectionType.IEnumerableObject:
                    if (!(this.CollectionObject is System.Collections.IEnumerable))
                    {
                        string message = String.Format("The 'Collection Object' property should implement the IEnumerable interface but does not.  CollectionObject = '{0}'", this.CollectionObject);
                        throw new InvalidOperationException(message);
                    }
                    break;

                case CollectionType.DataTable:
                    if (!(this.CollectionObject is System.Data.DataTable))
                    {
                        string message = String.Format("The 'Collection Object' property should be of type DataTable but is not.  CollectionObject = '{0}'", this.CollectionObject);
                        throw new InvalidOperationException(message);
                    }
                    break;

                case CollectionType.Files:
                    // For example, a Files type holding a DataTable fails here, with the object's
                    // ToString text in the message.
                    if (!(this.CollectionObject is FileSystemUtility))
                    {
                        string message = String.Format("The 'Collection Object' property should be of type FileSystemUtility but is not.  CollectionObject = '{0}'", this.CollectionObject);
                        throw new InvalidOperationException(message);
                    }
                    break;

                default:
                    throw new NotImplementedException();
            }

            // A null or empty name is rejected because each iteration writes the current item into
            // this variable.
            if (String.IsNullOrEmpty(LoopVariableName))
            {
                string message = "You must supply a variable in the 'Loop Variable Name' property so the For Each task can assign that variable a value as it loops through the collection.";
                throw new InvalidOperationException(message);
            }
        }

        private void ForEach(IProgramEngine engine, string parentTaskPath, System.Collections.IEnumerable enumerable)
        {
            // Collects the threads the engine returns for each run. They are only used for joining
            // when looping asynchronously.
            List<System.Threading.Thread> threadList = new List<System.Threading.Thread>();
            List<System.Threading.Thread> threadListItem;
            foreach (object obj in enumerable)
            {
                TaskCore.SetVariable(LoopVariableName, obj);

                // LoopAsynchronously is passed through to the engine, and the returned threads are
                // appended for the join below. The next item's loop variable is set without
                // waiting on them.
                threadListItem = engine.RunSnippet(TaskCore.ChildSnippet, parentTaskPath, LoopAsynchronously);
                threadList.AddRange(threadListItem);

                // The child-error check only applies in serial mode. There, with StopOnError set,
                // throwing skips the remaining items.
                if (TaskCore.ChildSnippet.HasErrorsWithNotifyParent && TaskCore.StopOnError && !LoopAsynchronously)
                {
                    throw new InvalidOperationException("A child task failed to run properly.");
                }
            }

            // Each item's threads are joined in the order they were returned, blocking until all
            // of them finish.
            if (WaitForAsyncCompletion && LoopAsynchronously)
            {
                foreach (System.Threading.Thread t in threadList)
                {
                    t.Join();
                }
            }

            Variable variable = TaskCore.GetVariable(LoopVariableName);
            // Only a variable created while the script runs is removed, so a variable declared in
            // the script keeps its last value after the loop. Children still running unawaited
            // keep theirs; the next run's reset removes it.
            if (variable != null && variable.CreatedAtScriptRuntime && (WaitForAsyncCompletion || !LoopAsynchronously))
            {
                TaskCore.RemoveVariable(LoopVariableName);
            }
        }

        private void ForEach(IProgramEngine engine, string parentTaskPath, DataTable dataTable)
        {
            List<System.Threading.Thread> threadList = new List<System.Threading.Thread>();
            List<System.Threading.Thread> threadListItem;
            // Same flow as the IEnumerable overload, but each row also sets one variable per
            // column. For columns Id and Name and a row (5, "a"), the loop variable holds the row,
            // Id holds 5 and Name holds "a".
            foreach (DataRow row in dataTable.Rows)
            {
                // Create the loop variable, which references the entire row.
                TaskCore.SetVariable(LoopVariableName, row);

                // Create a variable for each table column, which references an element of the entire row.
                int variableElementNumber = 0;
                foreach (object element in row.ItemArray)
                {
                    // ItemArray order matches Columns order, so the counter pairs each value with
                    // its column name. These column variables are not removed after the loop; only
                    // the loop variable is.
                    TaskCore.SetVariable(dataTable.Columns[variableElementNumber].ColumnName, element);
                    variableElementNumber++;
                }

                threadListItem = engine.RunSnippet(TaskCore.ChildSnippet, parentTaskPath, LoopAsynchronously);
                threadList.AddRange(threadListItem);

                // As in the other overload, the error check applies only to serial runs.
                if (TaskCore.ChildSnippet.HasErrorsWithNotifyParent && TaskCore.StopOnError && !LoopAsynchronously)
                {
                    throw new InvalidOperationException("A child task failed to run properly.");
                }
            }

            // Asynchronous rows are joined only when WaitForAsyncCompletion is true. Otherwise the
            // method returns while children may still be running.
            if (WaitForAsyncCompletion && LoopAsynchronously)
            {
                foreach (System.Threading.Thread t in threadList)
                {
                    t.Join();
                }
            }

            // As in the IEnumerable overload, a loop variable declared in the script stays.
            Variable variable = TaskCore.GetVariable(LoopVariableName);
            if (variable != null && variable.CreatedAtScriptRuntime && (WaitForAsyncCompletion || !LoopAsynchronously))
            {
                TaskCore.RemoveVariable(LoopVariableName);
            }
        }

        #endregion

    }
}
