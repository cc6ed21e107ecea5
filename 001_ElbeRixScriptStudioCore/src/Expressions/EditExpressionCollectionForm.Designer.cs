namespace ElbeRix.ScriptStudio.Core.Expressions
{
    partial class EditExpressionCollectionForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.uxGrid = new System.Windows.Forms.DataGridView();
            this.uxProperty = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.uxExpression = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.uxEditExpression = new System.Windows.Forms.DataGridViewButtonColumn();
            this.uxDelete = new System.Windows.Forms.Button();
            this.uxOK = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uxGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // uxGrid
            // 
            this.uxGrid.AllowUserToResizeRows = false;
            this.uxGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.uxGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.uxGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.uxProperty,
            this.uxExpression,
            this.uxEditExpression});
            this.uxGrid.Location = new System.Drawing.Point(12, 12);
            this.uxGrid.Name = "uxGrid";
            this.uxGrid.RowHeadersVisible = false;
            this.uxGrid.Size = new System.Drawing.Size(313, 176);
            this.uxGrid.TabIndex = 0;
            this.uxGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.uxGrid_CellMouseDown);
            this.uxGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.uxGrid_DataError);
            this.uxGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.uxGrid_CellContentClick);
            // 
            // uxProperty
            // 
            this.uxProperty.FillWeight = 94.3401F;
            this.uxProperty.HeaderText = "Property";
            this.uxProperty.Name = "uxProperty";
            this.uxProperty.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.uxProperty.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // uxExpression
            // 
            this.uxExpression.FillWeight = 94.3401F;
            this.uxExpression.HeaderText = "Expression";
            this.uxExpression.Name = "uxExpression";
            // 
            // uxEditExpression
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.NullValue = "...";
            this.uxEditExpression.DefaultCellStyle = dataGridViewCellStyle1;
            this.uxEditExpression.FillWeight = 15F;
            this.uxEditExpression.HeaderText = "";
            this.uxEditExpression.Name = "uxEditExpression";
            this.uxEditExpression.Text = "...";
            // 
            // uxDelete
            // 
            this.uxDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uxDelete.Location = new System.Drawing.Point(12, 194);
            this.uxDelete.Name = "uxDelete";
            this.uxDelete.Size = new System.Drawing.Size(75, 23);
            this.uxDelete.TabIndex = 1;
            this.uxDelete.Text = "Delete";
            this.uxDelete.UseVisualStyleBackColor = true;
            this.uxDelete.Click += new System.EventHandler(this.uxDelete_Click);
            // 
            // uxOK
            // 
            this.uxOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.Location = new System.Drawing.Point(169, 194);
            this.uxOK.Name = "uxOK";
            this.uxOK.Size = new System.Drawing.Size(75, 23);
            this.uxOK.TabIndex = 2;
            this.uxOK.Text = "OK";
            this.uxOK.UseVisualStyleBackColor = true;
            // 
            // uxCancel
            // 
            this.uxCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Location = new System.Drawing.Point(250, 194);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new System.Drawing.Size(75, 23);
            this.uxCancel.TabIndex = 3;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // EditExpressionCollectionForm
            // 
            this.AcceptButton = this.uxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(337, 226);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOK);
            this.Controls.Add(this.uxDelete);
            this.Controls.Add(this.uxGrid);
            this.Name = "EditExpressionCollectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Expression List";
            this.Load += new System.EventHandler(this.EditExpressionCollectionForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditExpressionCollectionForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.uxGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView uxGrid;
        private System.Windows.Forms.Button uxDelete;
        private System.Windows.Forms.Button uxOK;
        private System.Windows.Forms.Button uxCancel;
        private System.Windows.Forms.DataGridViewComboBoxColumn uxProperty;
        private System.Windows.Forms.DataGridViewTextBoxColumn uxExpression;
        private System.Windows.Forms.DataGridViewButtonColumn uxEditExpression;
    }
}
