/*
 * Defines the runtime log as a bindable list of entries. Each entry is a snapshot of one task's
 * name, result and finish time, taken when the entry is built, plus its log text. Entries get
 * increasing IDs from a counter shared by all entries, which ResetLogIDs rewinds to 1. Because
 * RuntimeLog is a BindingList, adding an entry raises a ListChanged event that bound views can
 * follow.
 */
using System;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Data
{
    [Serializable]
    public class LogEntry
    {
        /// <summary>
        /// The task core associated with this log.
        /// </summary>
        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            // Copies the core's values at this moment, so later changes to the task do not show up
            // in the entry; the core must be non-null. Example: a core named Copy with ID 7 gives
            // the TaskName "Copy (7)", the suffix that the Log control parses on double-click.
            private set 
            { 
                _taskCore = value;
                TaskName = string.Format("{0} ({1})", _taskCore.Name, _taskCore.ID);
                RunResult = _taskCore.RunResult;
                TimeFinished = _taskCore.TimeFinished;
            }
        }
        private ITaskCore _taskCore;

        public string TaskName
        {
            get { return _taskName; }
            set { _taskName = value; }
        }
        private string _taskName;

        public DateTime? TimeFinished
        {
            get { return _timeFinished; }
            private set { _timeFinished = value; }
        }
        private DateTime? _timeFinished;

        public RunResult RunResult
        {
            get { return _runResult; }
            private set { _runResult = value; }
        }
        private RunResult _runResult;


        public string LogText
        {
            get { return _logText; }
            private set { _logText = value; }
        }
        private string _logText;


        /// <summary>
        /// Constructs a new log entry from a task core object and a text string.
        /// </summary>
        /// <param name="taskCore">The task core that just reported.</param>
        /// <param name="logText">The string to log.</param>
        internal LogEntry(ITaskCore taskCore, string logText)
        {
            this.TaskCore = taskCore;
            LogText = logText;
        }

        private static object SyncObject = new object();

        /// <summary>
        /// Resets the log IDs back to 1.
        /// </summary>
        internal static void ResetLogIDs()
        {
            // The next entry built after this call gets ID 1.
            NextID = 1;
        }

        private static int NextID
        {
            // Each read returns the current value and advances the counter under the lock, so two
            // entries built at the same time never share an ID; successive reads give 1, 2, 3.
            get
            {
                int id;
                lock (SyncObject)
                {
                    id = _nextID;
                    _nextID++;
                }
                return id;
            }
            set
            {
                _nextID = value;
            }
        }
        private static int _nextID = 1;

        public int ID
        {
            get { return _id; }
        }
        /// <summary>
        /// The field initializer reads NextID before the constructor body runs, so every LogEntry
        /// uses up one ID even if its constructor then throws.
        /// </summary>
        private int _id = NextID;
    }

    [Serializable]
    public class RuntimeLog : BindingList<LogEntry>
    {
        #region Constructors
        public RuntimeLog()
            : base()
        { }
        #endregion Constructors
    }
}
