namespace ElbeRix.ScriptStudio.Core.Expressions
{
    partial class EditVariableForm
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.uxName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.uxValue = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.uxScope = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.uxOK = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            this.uxDataType = new System.Windows.Forms.ComboBox();
            this.uxErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // uxName
            // 
            this.uxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxName.Location = new System.Drawing.Point(91, 12);
            this.uxName.Name = "uxName";
            this.uxName.Size = new System.Drawing.Size(253, 20);
            this.uxName.TabIndex = 0;
            this.uxName.Validating += new System.ComponentModel.CancelEventHandler(this.uxName_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Data Type:";
            // 
            // uxValue
            // 
            this.uxValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValue.Location = new System.Drawing.Point(91, 65);
            this.uxValue.Name = "uxValue";
            this.uxValue.Size = new System.Drawing.Size(253, 20);
            this.uxValue.TabIndex = 2;
            this.uxValue.Validating += new System.ComponentModel.CancelEventHandler(this.uxValue_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Default Value:";
            // 
            // uxScope
            // 
            this.uxScope.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxScope.Location = new System.Drawing.Point(91, 91);
            this.uxScope.Name = "uxScope";
            this.uxScope.ReadOnly = true;
            this.uxScope.Size = new System.Drawing.Size(89, 20);
            this.uxScope.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Scope:";
            // 
            // uxOK
            // 
            this.uxOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.Location = new System.Drawing.Point(188, 124);
            this.uxOK.Name = "uxOK";
            this.uxOK.Size = new System.Drawing.Size(75, 23);
            this.uxOK.TabIndex = 4;
            this.uxOK.Text = "OK";
            this.uxOK.UseVisualStyleBackColor = true;
            // 
            // uxCancel
            // 
            this.uxCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Location = new System.Drawing.Point(269, 124);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new System.Drawing.Size(75, 23);
            this.uxCancel.TabIndex = 5;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // uxDataType
            // 
            this.uxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxDataType.FormattingEnabled = true;
            this.uxDataType.Items.AddRange(new object[] {
            "Boolean",
            "Byte",
            "Char",
            "DateTime",
            "DBNull",
            "Double",
            "Int16",
            "Int32",
            "Int64",
            "Object",
            "SByte",
            "Single",
            "String",
            "UInt32",
            "UInt64"});
            this.uxDataType.Location = new System.Drawing.Point(91, 38);
            this.uxDataType.Name = "uxDataType";
            this.uxDataType.Size = new System.Drawing.Size(89, 21);
            this.uxDataType.TabIndex = 1;
            this.uxDataType.Validating += new System.ComponentModel.CancelEventHandler(this.uxDataType_Validating);
            // 
            // uxErrorProvider
            // 
            this.uxErrorProvider.ContainerControl = this;
            // 
            // EditVariableForm
            // 
            this.AcceptButton = this.uxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(369, 159);
            this.Controls.Add(this.uxDataType);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOK);
            this.Controls.Add(this.uxScope);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.uxValue);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.uxName);
            this.Controls.Add(this.label1);
            this.Name = "EditVariableForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Variable";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditVariableForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox uxName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox uxValue;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox uxScope;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button uxOK;
        private System.Windows.Forms.Button uxCancel;
        private System.Windows.Forms.ComboBox uxDataType;
        private System.Windows.Forms.ErrorProvider uxErrorProvider;
    }
}
