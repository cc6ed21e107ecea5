namespace ElbeRix.ScriptStudio.Core.Design
{
    partial class Variables
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Variables));
            this.uxDataGridView = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.currentValueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defaultValueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.variableScopeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.variableCollectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.uxToolStrip = new System.Windows.Forms.ToolStrip();
            this.uxAddVariable = new System.Windows.Forms.ToolStripButton();
            this.uxEditVariable = new System.Windows.Forms.ToolStripButton();
            this.uxDeleteVariable = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.uxShowEnvironmentVariables = new System.Windows.Forms.ToolStripButton();
            this.uxShowCommandLineVariables = new System.Windows.Forms.ToolStripButton();
            this.uxShowHigherLevelVariables = new System.Windows.Forms.ToolStripButton();
            this.uxShowLocalVariables = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.variableCollectionBindingSource)).BeginInit();
            this.uxToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxDataGridView
            // 
            this.uxDataGridView.AllowUserToAddRows = false;
            this.uxDataGridView.AllowUserToDeleteRows = false;
            this.uxDataGridView.AllowUserToResizeRows = false;
            this.uxDataGridView.AutoGenerateColumns = false;
            this.uxDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.uxDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.uxDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.dataTypeDataGridViewTextBoxColumn,
            this.currentValueDataGridViewTextBoxColumn,
            this.defaultValueDataGridViewTextBoxColumn,
            this.variableScopeDataGridViewTextBoxColumn});
            this.uxDataGridView.DataSource = this.variableCollectionBindingSource;
            this.uxDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxDataGridView.Location = new System.Drawing.Point(0, 25);
            this.uxDataGridView.MultiSelect = false;
            this.uxDataGridView.Name = "uxDataGridView";
            this.uxDataGridView.ReadOnly = true;
            this.uxDataGridView.RowHeadersVisible = false;
            this.uxDataGridView.RowHeadersWidth = 24;
            this.uxDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.uxDataGridView.Size = new System.Drawing.Size(296, 201);
            this.uxDataGridView.TabIndex = 0;
            this.uxDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.uxDataGridView_CellDoubleClick);
            this.uxDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.uxDataGridView_DataError);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            this.nameDataGridViewTextBoxColumn.Width = 150;
            // 
            // dataTypeDataGridViewTextBoxColumn
            // 
            this.dataTypeDataGridViewTextBoxColumn.DataPropertyName = "DataType";
            this.dataTypeDataGridViewTextBoxColumn.HeaderText = "Data Type";
            this.dataTypeDataGridViewTextBoxColumn.Name = "dataTypeDataGridViewTextBoxColumn";
            this.dataTypeDataGridViewTextBoxColumn.ReadOnly = true;
            this.dataTypeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataTypeDataGridViewTextBoxColumn.Width = 80;
            // 
            // currentValueDataGridViewTextBoxColumn
            // 
            this.currentValueDataGridViewTextBoxColumn.DataPropertyName = "Value";
            this.currentValueDataGridViewTextBoxColumn.HeaderText = "Current Value";
            this.currentValueDataGridViewTextBoxColumn.Name = "currentValueDataGridViewTextBoxColumn";
            this.currentValueDataGridViewTextBoxColumn.ReadOnly = true;
            this.currentValueDataGridViewTextBoxColumn.Width = 200;
            // 
            // defaultValueDataGridViewTextBoxColumn
            // 
            this.defaultValueDataGridViewTextBoxColumn.DataPropertyName = "DefaultValue";
            this.defaultValueDataGridViewTextBoxColumn.HeaderText = "Default Value";
            this.defaultValueDataGridViewTextBoxColumn.Name = "defaultValueDataGridViewTextBoxColumn";
            this.defaultValueDataGridViewTextBoxColumn.ReadOnly = true;
            this.defaultValueDataGridViewTextBoxColumn.Width = 200;
            // 
            // variableScopeDataGridViewTextBoxColumn
            // 
            this.variableScopeDataGridViewTextBoxColumn.DataPropertyName = "VariableScope";
            this.variableScopeDataGridViewTextBoxColumn.HeaderText = "Scope";
            this.variableScopeDataGridViewTextBoxColumn.Name = "variableScopeDataGridViewTextBoxColumn";
            this.variableScopeDataGridViewTextBoxColumn.ReadOnly = true;
            this.variableScopeDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.variableScopeDataGridViewTextBoxColumn.Width = 70;
            // 
            // variableCollectionBindingSource
            // 
            this.variableCollectionBindingSource.DataSource = new ElbeRix.ScriptStudio.Core.Expressions.VariableCollection();
            // 
            // uxToolStrip
            // 
            this.uxToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.uxToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxAddVariable,
            this.uxEditVariable,
            this.uxDeleteVariable,
            this.toolStripSeparator1,
            this.uxShowEnvironmentVariables,
            this.uxShowCommandLineVariables,
            this.uxShowHigherLevelVariables,
            this.uxShowLocalVariables});
            this.uxToolStrip.Location = new System.Drawing.Point(0, 0);
            this.uxToolStrip.Name = "uxToolStrip";
            this.uxToolStrip.Size = new System.Drawing.Size(296, 25);
            this.uxToolStrip.TabIndex = 1;
            this.uxToolStrip.Text = "uxToolStrip";
            // 
            // uxAddVariable
            // 
            this.uxAddVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxAddVariable.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.NewDocumentHS;
            this.uxAddVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxAddVariable.Name = "uxAddVariable";
            this.uxAddVariable.Size = new System.Drawing.Size(23, 22);
            this.uxAddVariable.Text = "Add local variable";
            this.uxAddVariable.Click += new System.EventHandler(this.uxAddVariable_Click);
            // 
            // uxEditVariable
            // 
            this.uxEditVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxEditVariable.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.PropertiesHS;
            this.uxEditVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxEditVariable.Name = "uxEditVariable";
            this.uxEditVariable.Size = new System.Drawing.Size(23, 22);
            this.uxEditVariable.Text = "Edit variable";
            this.uxEditVariable.Click += new System.EventHandler(this.uxEditVariable_Click);
            // 
            // uxDeleteVariable
            // 
            this.uxDeleteVariable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxDeleteVariable.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.DeleteHS;
            this.uxDeleteVariable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxDeleteVariable.Name = "uxDeleteVariable";
            this.uxDeleteVariable.Size = new System.Drawing.Size(23, 22);
            this.uxDeleteVariable.Text = "Delete selected variable";
            this.uxDeleteVariable.Click += new System.EventHandler(this.uxDeleteVariable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // uxShowEnvironmentVariables
            // 
            this.uxShowEnvironmentVariables.CheckOnClick = true;
            this.uxShowEnvironmentVariables.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxShowEnvironmentVariables.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.BookBlue;
            this.uxShowEnvironmentVariables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxShowEnvironmentVariables.Name = "uxShowEnvironmentVariables";
            this.uxShowEnvironmentVariables.Size = new System.Drawing.Size(23, 22);
            this.uxShowEnvironmentVariables.Text = "Show the environment variables";
            this.uxShowEnvironmentVariables.Click += new System.EventHandler(this.ShowVariables_Click);
            // 
            // uxShowCommandLineVariables
            // 
            this.uxShowCommandLineVariables.CheckOnClick = true;
            this.uxShowCommandLineVariables.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxShowCommandLineVariables.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.BookGreen;
            this.uxShowCommandLineVariables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxShowCommandLineVariables.Name = "uxShowCommandLineVariables";
            this.uxShowCommandLineVariables.Size = new System.Drawing.Size(23, 22);
            this.uxShowCommandLineVariables.Text = "Show the command line variables";
            this.uxShowCommandLineVariables.Click += new System.EventHandler(this.ShowVariables_Click);
            // 
            // uxShowHigherLevelVariables
            // 
            this.uxShowHigherLevelVariables.Checked = true;
            this.uxShowHigherLevelVariables.CheckOnClick = true;
            this.uxShowHigherLevelVariables.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uxShowHigherLevelVariables.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxShowHigherLevelVariables.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.BookPurple;
            this.uxShowHigherLevelVariables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxShowHigherLevelVariables.Name = "uxShowHigherLevelVariables";
            this.uxShowHigherLevelVariables.Size = new System.Drawing.Size(23, 22);
            this.uxShowHigherLevelVariables.Text = "Show user variables declared in higher levels";
            this.uxShowHigherLevelVariables.Click += new System.EventHandler(this.ShowVariables_Click);
            // 
            // uxShowLocalVariables
            // 
            this.uxShowLocalVariables.Checked = true;
            this.uxShowLocalVariables.CheckOnClick = true;
            this.uxShowLocalVariables.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uxShowLocalVariables.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxShowLocalVariables.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.BookYellow;
            this.uxShowLocalVariables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxShowLocalVariables.Name = "uxShowLocalVariables";
            this.uxShowLocalVariables.Size = new System.Drawing.Size(23, 22);
            this.uxShowLocalVariables.Text = "Show user variables declared in the current level";
            this.uxShowLocalVariables.Click += new System.EventHandler(this.ShowVariables_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // Variables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxDataGridView);
            this.Controls.Add(this.uxToolStrip);
            this.Name = "Variables";
            this.Size = new System.Drawing.Size(296, 226);
            ((System.ComponentModel.ISupportInitialize)(this.uxDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.variableCollectionBindingSource)).EndInit();
            this.variableCollectionBindingSource.Sort = "Name";
            this.uxToolStrip.ResumeLayout(false);
            this.uxToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.DataGridView uxDataGridView;
        private System.Windows.Forms.BindingSource variableCollectionBindingSource;
        private System.Windows.Forms.ToolStrip uxToolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        internal System.Windows.Forms.ToolStripButton uxShowHigherLevelVariables;
        internal System.Windows.Forms.ToolStripButton uxShowLocalVariables;
        internal System.Windows.Forms.ToolStripButton uxShowEnvironmentVariables;
        internal System.Windows.Forms.ToolStripButton uxShowCommandLineVariables;
        internal System.Windows.Forms.ToolStripButton uxDeleteVariable;
        internal System.Windows.Forms.ToolStripButton uxAddVariable;
        internal System.Windows.Forms.ToolStripButton uxEditVariable;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn currentValueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn defaultValueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn variableScopeDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
