/*
 * User control that shows a design surface's runtime log in a grid. The grid is bound to a private
 * copy of the log, which RefreshLog fills from the program's log. It fills the copy in full when a
 * surface is assigned, then one entry at a time as ListChanged notifications arrive, each first
 * marshalled onto the control's thread. Double-clicking a row reads the task ID from the row's
 * task name and asks the surface to navigate to that task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ElbeRix.ScriptStudio.Core.Data;
using System.Text.RegularExpressions;

namespace ElbeRix.ScriptStudio.Core.Design
{
    public partial class Log : UserControl
    {
        #region Public interface
        public Log()
        {
            InitializeComponent();
        }

        public DesignSurface ReferencedDesignSurface
        {
            get { return _referencedDesignSurface; }
            // Handlers come off the old surface before the field changes, so the control never
            // reacts to two surfaces; removing with a fresh delegate works because delegates
            // compare by target and method.
            set 
            {
                // Decouple the old DesignSurface.
                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged -= 
                        new EventHandler(ReferencedDesignSurface_ProgramSnippetChanged);
                    _referencedDesignSurface.Program.RuntimeLogChanged -=
                        new ListChangedEventHandler(Program_RuntimeLogChanged);
                }

                _referencedDesignSurface = value; 
                
                // Couple the new DesignSurface.
                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged += 
                        new EventHandler(ReferencedDesignSurface_ProgramSnippetChanged);
                    _referencedDesignSurface.Program.RuntimeLogChanged +=
                        new ListChangedEventHandler(Program_RuntimeLogChanged);

                    // Binding and then replaying a Reset copies every entry already logged, since
                    // later ItemAdded notifications carry only new entries.
                    runtimeLogBindingSource.DataSource = RuntimeLog;

                    ListChangedEventArgs e = new ListChangedEventArgs(ListChangedType.Reset, -1);
                    RefreshLog(_referencedDesignSurface.Program.RuntimeLog, e);
                }
            }
        }
        private DesignSurface _referencedDesignSurface;
        #endregion Public interface

        #region Implementation
        void ReferencedDesignSurface_ProgramSnippetChanged(object sender, EventArgs e)
        {
        }

        void Program_RuntimeLogChanged(object sender, ListChangedEventArgs e)
        {
            RuntimeLog runtimeLog = sender as RuntimeLog;
            // Invoke runs RefreshLog on the control's UI thread and blocks the notifying thread
            // until it finishes; it needs the control's window handle to exist.
            this.Invoke(new RefreshLogDelegate(RefreshLog), new object[] { runtimeLog, e });
        }

        //Done this way because the code can be called from a different thread.
        delegate void RefreshLogDelegate(RuntimeLog runtimeLog, ListChangedEventArgs e);
        void RefreshLog(RuntimeLog runtimeLog, ListChangedEventArgs e)
        {
            // Only additions and full resets are mirrored; any other change type, such as a
            // deletion or an item change, throws NotSupportedException.
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    lock (SyncObject)
                    {
                        // Appends the source entry found at NewIndex, so the copy keeps the
                        // source's order only while additions arrive one notification at a time.
                        RuntimeLog.Add(runtimeLog[e.NewIndex]);
                    }
                    break;
                case ListChangedType.Reset:
                    lock (SyncObject)
                    {
                        // Example: a source holding 3 entries leaves the copy cleared and then
                        // refilled with those same 3, in order.
                        LogEntry[] array = new LogEntry[runtimeLog.Count];
                        runtimeLog.CopyTo(array, 0);
                        uxGrid.SuspendLayout();
                        RuntimeLog.Clear();
                        foreach (LogEntry le in array)
                        {
                            RuntimeLog.Add(le);
                        }
                        uxGrid.ResumeLayout();
                    }
                    break;
                case ListChangedType.ItemChanged:
                default:
                    throw new NotSupportedException();
            }
        }

        private void uxGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report a row index of -1 and are ignored.
            if (e.RowIndex < 0)
                return;

            // Column 1 holds TaskName, which LogEntry formats as "Name (ID)".
            string taskNameID = uxGrid.Rows[e.RowIndex].Cells[1].Value as string;

            Regex regex = new Regex(@"\((?<Value>\d+)\)$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            Match match = regex.Match(taskNameID);
            // Example: "Copy (7)" matches "(7)" at the end and yields 7; a name without that
            // suffix leaves Captures empty, and indexing it throws.
            int taskID = Convert.ToInt32(match.Groups["Value"].Captures[0].Value);

            ReferencedDesignSurface.NavigateToTask(taskID);
        }

        private RuntimeLog RuntimeLog
        {
            get { return _runtimeLog; }
        }
        private RuntimeLog _runtimeLog = new RuntimeLog();

        private object SyncObject
        {
            get { return _syncObject; }
        }
        private object _syncObject = new object();
        #endregion Implementation
    }
}
