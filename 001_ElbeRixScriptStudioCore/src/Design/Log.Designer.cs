namespace ElbeRix.ScriptStudio.Core.Design
{
    partial class Log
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.uxGrid = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.taskNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.runResultDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeFinishedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.logTextDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.runtimeLogBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.runtimeLogBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // uxGrid
            // 
            this.uxGrid.AllowUserToAddRows = false;
            this.uxGrid.AllowUserToDeleteRows = false;
            this.uxGrid.AllowUserToOrderColumns = true;
            this.uxGrid.AllowUserToResizeRows = false;
            this.uxGrid.AutoGenerateColumns = false;
            this.uxGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.uxGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.taskNameDataGridViewTextBoxColumn,
            this.runResultDataGridViewTextBoxColumn,
            this.timeFinishedDataGridViewTextBoxColumn,
            this.logTextDataGridViewTextBoxColumn});
            this.uxGrid.DataSource = this.runtimeLogBindingSource;
            this.uxGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxGrid.Location = new System.Drawing.Point(0, 0);
            this.uxGrid.Name = "uxGrid";
            this.uxGrid.RowHeadersVisible = false;
            this.uxGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.uxGrid.Size = new System.Drawing.Size(565, 209);
            this.uxGrid.TabIndex = 0;
            this.uxGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.uxGrid_CellDoubleClick);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Width = 50;
            // 
            // taskNameDataGridViewTextBoxColumn
            // 
            this.taskNameDataGridViewTextBoxColumn.DataPropertyName = "TaskName";
            this.taskNameDataGridViewTextBoxColumn.HeaderText = "Task";
            this.taskNameDataGridViewTextBoxColumn.Name = "taskNameDataGridViewTextBoxColumn";
            this.taskNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // runResultDataGridViewTextBoxColumn
            // 
            this.runResultDataGridViewTextBoxColumn.DataPropertyName = "RunResult";
            this.runResultDataGridViewTextBoxColumn.HeaderText = "Result";
            this.runResultDataGridViewTextBoxColumn.Name = "runResultDataGridViewTextBoxColumn";
            this.runResultDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // timeFinishedDataGridViewTextBoxColumn
            // 
            this.timeFinishedDataGridViewTextBoxColumn.DataPropertyName = "TimeFinished";
            dataGridViewCellStyle1.Format = "hh:mm:ss.fff tt";
            this.timeFinishedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.timeFinishedDataGridViewTextBoxColumn.HeaderText = "Finished";
            this.timeFinishedDataGridViewTextBoxColumn.Name = "timeFinishedDataGridViewTextBoxColumn";
            this.timeFinishedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // logTextDataGridViewTextBoxColumn
            // 
            this.logTextDataGridViewTextBoxColumn.DataPropertyName = "LogText";
            this.logTextDataGridViewTextBoxColumn.HeaderText = "LogText";
            this.logTextDataGridViewTextBoxColumn.Name = "logTextDataGridViewTextBoxColumn";
            this.logTextDataGridViewTextBoxColumn.ReadOnly = true;
            this.logTextDataGridViewTextBoxColumn.Width = 500;
            // 
            // runtimeLogBindingSource
            // 
            this.runtimeLogBindingSource.DataSource = typeof(ElbeRix.ScriptStudio.Core.Data.RuntimeLog);
            // 
            // Log
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxGrid);
            this.Name = "Log";
            this.Size = new System.Drawing.Size(565, 209);
            ((System.ComponentModel.ISupportInitialize)(this.uxGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.runtimeLogBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView uxGrid;
        private System.Windows.Forms.BindingSource runtimeLogBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn taskNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn runResultDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeFinishedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn logTextDataGridViewTextBoxColumn;

    }
}
