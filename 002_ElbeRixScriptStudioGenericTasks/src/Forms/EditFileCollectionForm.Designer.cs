namespace ElbeRix.ScriptStudio.GenericTasks.Forms
{
    partial class EditFileCollectionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.uxSourceFolderLabel = new System.Windows.Forms.Label();
            this.uxSourceFolder = new System.Windows.Forms.TextBox();
            this.uxBrowse = new System.Windows.Forms.Button();
            this.uxFileSearchPatternLabel = new System.Windows.Forms.Label();
            this.uxFileSearchPattern = new System.Windows.Forms.TextBox();
            this.uxIncludeSubDirectories = new System.Windows.Forms.CheckBox();
            this.uxOK = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // uxSourceFolderLabel
            // 
            this.uxSourceFolderLabel.AutoSize = true;
            this.uxSourceFolderLabel.Location = new System.Drawing.Point(12, 15);
            this.uxSourceFolderLabel.Text = "Folder:";
            this.uxSourceFolderLabel.Name = "uxSourceFolderLabel";
            this.uxSourceFolderLabel.TabIndex = 0;
            // 
            // uxSourceFolder
            // 
            this.uxSourceFolder.Location = new System.Drawing.Point(100, 12);
            this.uxSourceFolder.Size = new System.Drawing.Size(200, 20);
            this.uxSourceFolder.Name = "uxSourceFolder";
            this.uxSourceFolder.TabIndex = 1;
            // 
            // uxBrowse
            // 
            this.uxBrowse.Location = new System.Drawing.Point(306, 10);
            this.uxBrowse.Size = new System.Drawing.Size(30, 23);
            this.uxBrowse.Text = "...";
            this.uxBrowse.Click += new System.EventHandler(this.uxBrowse_Click);
            this.uxBrowse.Name = "uxBrowse";
            this.uxBrowse.TabIndex = 2;
            // 
            // uxFileSearchPatternLabel
            // 
            this.uxFileSearchPatternLabel.AutoSize = true;
            this.uxFileSearchPatternLabel.Location = new System.Drawing.Point(12, 41);
            this.uxFileSearchPatternLabel.Text = "Search pattern:";
            this.uxFileSearchPatternLabel.Name = "uxFileSearchPatternLabel";
            this.uxFileSearchPatternLabel.TabIndex = 3;
            // 
            // uxFileSearchPattern
            // 
            this.uxFileSearchPattern.Location = new System.Drawing.Point(100, 38);
            this.uxFileSearchPattern.Size = new System.Drawing.Size(236, 20);
            this.uxFileSearchPattern.Name = "uxFileSearchPattern";
            this.uxFileSearchPattern.TabIndex = 4;
            // 
            // uxIncludeSubDirectories
            // 
            this.uxIncludeSubDirectories.AutoSize = true;
            this.uxIncludeSubDirectories.Location = new System.Drawing.Point(100, 64);
            this.uxIncludeSubDirectories.Text = "Include subfolders";
            this.uxIncludeSubDirectories.Name = "uxIncludeSubDirectories";
            this.uxIncludeSubDirectories.TabIndex = 5;
            // 
            // uxOK
            // 
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.Location = new System.Drawing.Point(180, 94);
            this.uxOK.Size = new System.Drawing.Size(75, 23);
            this.uxOK.Text = "OK";
            this.uxOK.Name = "uxOK";
            this.uxOK.TabIndex = 6;
            // 
            // uxCancel
            // 
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Location = new System.Drawing.Point(261, 94);
            this.uxCancel.Size = new System.Drawing.Size(75, 23);
            this.uxCancel.Text = "Cancel";
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.TabIndex = 7;
            // 
            // EditFileCollectionForm
            // 
            this.AcceptButton = this.uxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(348, 129);
            this.Controls.Add(this.uxSourceFolderLabel);
            this.Controls.Add(this.uxSourceFolder);
            this.Controls.Add(this.uxBrowse);
            this.Controls.Add(this.uxFileSearchPatternLabel);
            this.Controls.Add(this.uxFileSearchPattern);
            this.Controls.Add(this.uxIncludeSubDirectories);
            this.Controls.Add(this.uxOK);
            this.Controls.Add(this.uxCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditFileCollectionForm";
            this.Text = "Edit File Collection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditFileCollectionForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label uxSourceFolderLabel;
        private System.Windows.Forms.TextBox uxSourceFolder;
        private System.Windows.Forms.Button uxBrowse;
        private System.Windows.Forms.Label uxFileSearchPatternLabel;
        private System.Windows.Forms.TextBox uxFileSearchPattern;
        private System.Windows.Forms.CheckBox uxIncludeSubDirectories;
        private System.Windows.Forms.Button uxOK;
        private System.Windows.Forms.Button uxCancel;
    }
}
