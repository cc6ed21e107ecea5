using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Data;
using System.Threading;

namespace ElbeRix.ScriptStudio.Core.Design
{
    /// <summary>
    /// Displays the collection of variables in a <see cref="DesignSurface"/>
    /// </summary>
    public partial class Variables : UserControl
    {
        //the previously selected variable
        private Variable _previouslySelectedVariable = null;

        //used to determine whether to enable the default behavior for double clicks
        private bool _disableDefaultDoubleClickBehavior = false;

        //the design surface the variables are of
        private DesignSurface _referencedDesignSurface = null;

        //the program snippet this controls variables
        private ElbeRix.ScriptStudio.Core.Data.IProgramSnippet _programSnippet;

        #region "VariableClicked Event Handler"

        private VariableEventHandler _variableDoubleClick;

        /// <summary>
        /// Raised on every cell double-click before any default editing, with the row's Variable or
        /// null when no row is selected. Handlers see it even when
        /// DisableDefaultDoubleClickBehavior is set.
        /// </summary>
        internal event VariableEventHandler VariableDoubleClick {
		    // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
		    // a handler while the delegate chain is rebuilt.
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		    add {
			    _variableDoubleClick = (VariableEventHandler)System.Delegate.Combine(_variableDoubleClick, value);
		    }
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		    remove {
			    _variableDoubleClick = (VariableEventHandler)System.Delegate.Remove(_variableDoubleClick, value);
		    }
	    }

        #endregion

        /// <summary>
        /// Gets or sets the <see cref="DesignSurface"/> the variables are of
        /// </summary>
        public DesignSurface ReferencedDesignSurface
        {
            get
            {
                return _referencedDesignSurface;
            }
            set
            {
                // Unhook the old surface first so its snippet changes no longer reach this panel
                // once it is replaced.
                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged -= new EventHandler(ReferencedDesignSurface_ProgramSnippetChanged);
                    uxDataGridView.DataSource = null;
                    ProgramSnippet = null;
                }
                _referencedDesignSurface = value;
                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.ProgramSnippetChanged += new EventHandler(ReferencedDesignSurface_ProgramSnippetChanged);
                    // Loads the new surface's snippet at once rather than waiting for its next
                    // ProgramSnippetChanged.
                    ProgramSnippet = _referencedDesignSurface.ProgramSnippet;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="IProgramSnippet"/> current variables are of
        /// </summary>
        internal IProgramSnippet ProgramSnippet
        {
            get { return _programSnippet; }
            set
            {
                // Detach from the old snippet before swapping, or its list changes would keep
                // refreshing a view bound to another snippet.
                if (_programSnippet != null)
                {
                    uxDataGridView.DataSource = null;
                    _programSnippet.LocalVariableListChanged -= new ListChangedEventHandler(ProgramSnippet_LocalVariableListChanged);
                }
                _programSnippet = value;
                if (_programSnippet != null)
                {
                    // RefreshView reads _programSnippet, so it runs only after the new value is
                    // stored and only when that value is non-null. A null snippet leaves the grid
                    // empty.
                    RefreshView();
                    _programSnippet.LocalVariableListChanged += new ListChangedEventHandler(ProgramSnippet_LocalVariableListChanged);
                }
            }
        }

        #region "Properties"

        /// <summary>
        /// Gets the selected <see cref="Variable"/>
        /// </summary>
        internal Variable SelectedVariable
        {
            get
            {
                Variable variable = null;
                // With MultiSelect off and full-row selection, at most one row is selected.
                if (uxDataGridView.SelectedCells.Count > 0)
                {
                    variable = (uxDataGridView.SelectedRows[0].DataBoundItem as Variable);
                }
                return variable;
            }
        }

        /// <summary>
        /// Gets the previously selected <see cref="Variable"/>
        /// </summary>
        private Variable PreviouslySelectedVariable
        {
            get { return _previouslySelectedVariable; }
            set { _previouslySelectedVariable = value; }
        }

        /// <summary>
        /// Gets or sets a value specifying whether to disable the default behavior that occurs when
        /// a variable is double clicked on
        /// </summary>
        public bool DisableDefaultDoubleClickBehavior
        {
            get { return _disableDefaultDoubleClickBehavior; }
            set { _disableDefaultDoubleClickBehavior = value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Variables"/> class
        /// </summary>
        public Variables()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Variables"/> class
        /// </summary>
        /// <param name="referencedDesignSurface">The <see cref="DesignSurface"/> the variables are of</param>
        public Variables(DesignSurface referencedDesignSurface)
        {
            InitializeComponent();

            this.ReferencedDesignSurface = referencedDesignSurface;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Variables"/> class
        /// </summary>
        /// <param name="snippet">The snippet containing the variables</param>
        public Variables(ProgramSnippet snippet)
        {
            InitializeComponent();

            this.ProgramSnippet = snippet; 
        }

        /// <summary>
        /// Allows you to programatically select a variable in the variables view
        /// </summary>
        /// <param name="name">The name of the variable to select</param>
        internal void SetSelectedVariable(string name)
        {
            // Name comparison is case-sensitive. Every matching row is selected, but with
            // MultiSelect off only the last match stays selected.
            foreach (DataGridViewRow row in uxDataGridView.Rows)
            {
                string cellValue = row.Cells[nameDataGridViewTextBoxColumn.Name].Value.ToString();
                if (cellValue == name)
                {
                    row.Selected = true;
                }
            }
        }

        #region "Methods"

        /// <summary>
        /// Refreshes the view by fetching the appropriate data
        /// </summary>
        void RefreshView()
        {
            // Invoke blocks the calling thread until the refresh has run on the UI thread.
            // Mono answers InvokeRequired with false, and its Invoke runs on the calling thread,
            // for a control whose window was never created (the Variables page not yet shown); the
            // window that holds the pane answers for it there, as .NET does by itself.
            Control owner = this.IsHandleCreated || this.TopLevelControl == null ? this : this.TopLevelControl;
            if (owner.InvokeRequired)
            {
                owner.Invoke(new ThreadStart(RefreshViewThreadProc));
            }
            else
            {
                RefreshViewThreadProc();
            }
        }

        void RefreshViewThreadProc()
        {
            // With every toggle off, None is passed to GetVariables. For example, Environment and
            // Local checked gives Environment | Local.
            VariableScopes scopes = VariableScopes.None;

            if (uxShowEnvironmentVariables.Checked)
            {
                scopes |= VariableScopes.Environment;
            }

            if (uxShowCommandLineVariables.Checked)
            {
                scopes |= VariableScopes.CommandLine;
            }

            if (uxShowHigherLevelVariables.Checked)
            {
                scopes |= VariableScopes.HigherLevel;
            }

            if (uxShowLocalVariables.Checked)
            {
                scopes |= VariableScopes.Local;
            }

            VariableCollection variables = _programSnippet.GetVariables(scopes);
            // Capture the sort before rebinding, because assigning DataSource rebuilds the rows.
            // The captured column and direction are reapplied afterwards.
            DataGridViewColumn currentSortedColumn = null;
            ListSortDirection listSortDirection = ListSortDirection.Ascending;
            if (uxDataGridView.SortOrder != SortOrder.None)
            {
                currentSortedColumn = uxDataGridView.SortedColumn;
                listSortDirection = uxDataGridView.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
            }
            if (uxDataGridView.InvokeRequired)
            {
                object[] myArray = new object[1];
                myArray[0] = variables;
                SetDataSourceEventHandler x = new SetDataSourceEventHandler(SetDataSourceThreadProc);
                uxDataGridView.Invoke(x, myArray);
            }
            else
            {
                uxDataGridView.DataSource = variables;
            }
            if (currentSortedColumn != null)
            {
                uxDataGridView.Sort(currentSortedColumn, listSortDirection);
            }
            // Matched by Name rather than by reference, so the selection comes back even if the
            // rebound collection holds different Variable objects. If the name is gone, as after a
            // delete, no row is selected.
            if (PreviouslySelectedVariable != null)
            {
                foreach (DataGridViewRow row in uxDataGridView.Rows)
                {
                    Variable varFromRow = row.DataBoundItem as Variable;
                    if (varFromRow.Name == PreviouslySelectedVariable.Name)
                    {
                        row.Selected = true;
                        break;
                    }
                }
            }

            //set read only rows
            foreach (DataGridViewRow row in uxDataGridView.Rows)
            {
                DataGridViewCell scopeCell = row.Cells[variableScopeDataGridViewTextBoxColumn.Name];
                // The scope cell is read as a VariableScopes flag set. Rows with an empty scope
                // cell are left editable.
                if ((scopeCell.Value != null) && (((VariableScopes)scopeCell.Value) & VariableScopes.ReadOnly) != 0)
                {
                    row.ReadOnly = true;
                }
            }
        }

        void variables_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                VariableCollection variables = sender as VariableCollection;
                if (variables[e.NewIndex].VariableScope == VariableScope.None)
                {
                    variables[e.NewIndex].VariableScope = VariableScope.Local;
                }
            }
        }

        void SetDataSourceThreadProc(VariableCollection variables)
        {
            uxDataGridView.DataSource = variables;
        }

        void AddVariable()
        {
            // Remember the selection before the snippet changes, so RefreshView can restore it
            // after rebinding.
            PreviouslySelectedVariable = SelectedVariable;
            VariableUtility.AddVariable(ProgramSnippet); 
            RefreshView();
        }

        void EditVariable(Variable variable)
        {
            PreviouslySelectedVariable = SelectedVariable;
            try
            {
                // Serialization failures are reported instead of thrown. The view is refreshed
                // either way.
                VariableUtility.EditVariable(ProgramSnippet, variable);
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                MessageBox.Show("This variable's contents are not marked 'Serializable' and so cannot be edited",
                    "Edit Variable", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            RefreshView();
        }

        void DeleteVariable(Variable variable)
        {
            // Environment and CommandLine variables are refused before anything changes, so both
            // the snippet and the remembered selection stay untouched.
            if ((variable.VariableScope & (VariableScope.CommandLine | VariableScope.Environment)) != 0)
            {
                MessageBox.Show("You cannot delete a variable that has a scope of 'Environment' or 'CommandLine'.", "Delete Variable", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PreviouslySelectedVariable = SelectedVariable;
            ProgramSnippet.RemoveVariable(variable);
            RefreshView();
        }

        #endregion

        #region "Event Handlers"

        private void uxDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_variableDoubleClick != null)
            {
                _variableDoubleClick(this, new VariableEventArgs(SelectedVariable));
            }
            // Header double-clicks have RowIndex -1 and are ignored here. Only the custom event
            // above fires for them.
            if (e.RowIndex >= 0 && SelectedVariable != null && !DisableDefaultDoubleClickBehavior)
            {
                EditVariable(SelectedVariable);
            }
        }

        private void ReferencedDesignSurface_ProgramSnippetChanged(object sender, EventArgs e)
        {
            ProgramSnippet = ReferencedDesignSurface.ProgramSnippet;
        }

        private void ProgramSnippet_LocalVariableListChanged(object sender, ListChangedEventArgs e)
        {
            RefreshView();
        }

        //add a new variable
        private void uxAddVariable_Click(object sender, EventArgs e)
        {
            AddVariable();
        }

        //edit the selected variable
        private void uxEditVariable_Click(object sender, EventArgs e)
        {
            if (SelectedVariable != null)
            {
                EditVariable(SelectedVariable);
            }
        }

        //delete the selected variable
        private void uxDeleteVariable_Click(object sender, EventArgs e)
        {
            if (SelectedVariable != null)
            {
                DeleteVariable(SelectedVariable);
            }
        }

        private void ShowVariables_Click(object sender, EventArgs e)
        {
            PreviouslySelectedVariable = SelectedVariable;
            RefreshView();
        }

        private void uxDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Only an exited Process in the cell cancels the error. Other errors leave the event
            // args as the grid set them.
            object value = uxDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            System.Diagnostics.Process eventRaisingProcess = value as System.Diagnostics.Process;
            if (eventRaisingProcess != null && eventRaisingProcess.HasExited)
            {
                e.Cancel = true;
            }
        }

        #endregion

    }
}
