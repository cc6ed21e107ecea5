namespace ElbeRix.ScriptStudio.Core.Design
{
    partial class UserFunctions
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
            this.uxListView = new System.Windows.Forms.ListView();
            this.uxFunction = new System.Windows.Forms.ColumnHeader();
            this.uxSubtasks = new System.Windows.Forms.ColumnHeader();
            this.uxContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newUserFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteUserFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.loadUserFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveUserFunctionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.uxOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.uxSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.addToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.editToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.loadFunctionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.SaveFunctionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.uxContextMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxListView
            // 
            this.uxListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.uxFunction,
            this.uxSubtasks});
            this.uxListView.ContextMenuStrip = this.uxContextMenuStrip;
            this.uxListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxListView.Location = new System.Drawing.Point(0, 25);
            this.uxListView.MultiSelect = false;
            this.uxListView.Name = "uxListView";
            this.uxListView.Size = new System.Drawing.Size(227, 125);
            this.uxListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.uxListView.TabIndex = 0;
            this.uxListView.UseCompatibleStateImageBehavior = false;
            this.uxListView.View = System.Windows.Forms.View.Details;
            this.uxListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.uxListView_ItemDrag);
            this.uxListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uxListView_MouseDown);
            // 
            // uxFunction
            // 
            this.uxFunction.Text = "Function";
            this.uxFunction.Width = 160;
            // 
            // uxSubtasks
            // 
            this.uxSubtasks.Text = "Tasks";
            this.uxSubtasks.Width = 49;
            // 
            // uxContextMenuStrip
            // 
            this.uxContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newUserFunctionToolStripMenuItem,
            this.deleteUserFunctionToolStripMenuItem,
            this.toolStripMenuItem2,
            this.loadUserFunctionToolStripMenuItem,
            this.saveUserFunctionToolStripMenuItem,
            this.toolStripMenuItem1,
            this.propertiesToolStripMenuItem});
            this.uxContextMenuStrip.Name = "uxContextMenuStrip";
            this.uxContextMenuStrip.Size = new System.Drawing.Size(186, 126);
            // 
            // newUserFunctionToolStripMenuItem
            // 
            this.newUserFunctionToolStripMenuItem.Name = "newUserFunctionToolStripMenuItem";
            this.newUserFunctionToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.newUserFunctionToolStripMenuItem.Text = "New User Function...";
            this.newUserFunctionToolStripMenuItem.Click += new System.EventHandler(this.newUserFunctionToolStripMenuItem_Click);
            // 
            // deleteUserFunctionToolStripMenuItem
            // 
            this.deleteUserFunctionToolStripMenuItem.Name = "deleteUserFunctionToolStripMenuItem";
            this.deleteUserFunctionToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.deleteUserFunctionToolStripMenuItem.Text = "Delete User Function";
            this.deleteUserFunctionToolStripMenuItem.Click += new System.EventHandler(this.deleteUserFunctionToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(182, 6);
            // 
            // loadUserFunctionToolStripMenuItem
            // 
            this.loadUserFunctionToolStripMenuItem.Name = "loadUserFunctionToolStripMenuItem";
            this.loadUserFunctionToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.loadUserFunctionToolStripMenuItem.Text = "Load User Function...";
            this.loadUserFunctionToolStripMenuItem.Click += new System.EventHandler(this.loadUserFunctionToolStripMenuItem_Click);
            // 
            // saveUserFunctionToolStripMenuItem
            // 
            this.saveUserFunctionToolStripMenuItem.Name = "saveUserFunctionToolStripMenuItem";
            this.saveUserFunctionToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.saveUserFunctionToolStripMenuItem.Text = "Save User Function...";
            this.saveUserFunctionToolStripMenuItem.Click += new System.EventHandler(this.saveUserFunctionToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(182, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.propertiesToolStripMenuItem.Text = "Properties...";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripButton,
            this.editToolStripButton,
            this.deleteToolStripButton,
            this.toolStripSeparator1,
            this.loadFunctionToolStripButton,
            this.SaveFunctionToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(227, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // uxOpenFileDialog
            // 
            this.uxOpenFileDialog.FileName = "openFileDialog1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // addToolStripButton
            // 
            this.addToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addToolStripButton.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.NewDocumentHS;
            this.addToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addToolStripButton.Name = "addToolStripButton";
            this.addToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addToolStripButton.Text = "Add User-Defined Function";
            this.addToolStripButton.ToolTipText = "Add User-Defined Function";
            this.addToolStripButton.Click += new System.EventHandler(this.addToolStripButton_Click);
            // 
            // editToolStripButton
            // 
            this.editToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editToolStripButton.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.PropertiesHS;
            this.editToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editToolStripButton.Name = "editToolStripButton";
            this.editToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.editToolStripButton.Text = "Rename User-Defined Function";
            this.editToolStripButton.Click += new System.EventHandler(this.editToolStripButton_Click);
            // 
            // deleteToolStripButton
            // 
            this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteToolStripButton.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.DeleteHS;
            this.deleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteToolStripButton.Name = "deleteToolStripButton";
            this.deleteToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteToolStripButton.Text = "Delete User-Defined Function";
            this.deleteToolStripButton.Click += new System.EventHandler(this.deleteToolStripButton_Click);
            // 
            // loadFunctionToolStripButton
            // 
            this.loadFunctionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadFunctionToolStripButton.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.openHS;
            this.loadFunctionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loadFunctionToolStripButton.Name = "loadFunctionToolStripButton";
            this.loadFunctionToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.loadFunctionToolStripButton.Text = "toolStripButton1";
            this.loadFunctionToolStripButton.ToolTipText = "Load User Function";
            this.loadFunctionToolStripButton.Click += new System.EventHandler(this.loadFunctionToolStripButton_Click);
            // 
            // SaveFunctionToolStripButton
            // 
            this.SaveFunctionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SaveFunctionToolStripButton.Image = global::ElbeRix.ScriptStudio.Core.Properties.Resources.saveHS;
            this.SaveFunctionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveFunctionToolStripButton.Name = "SaveFunctionToolStripButton";
            this.SaveFunctionToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.SaveFunctionToolStripButton.Text = "toolStripButton2";
            this.SaveFunctionToolStripButton.ToolTipText = "Save User Function";
            this.SaveFunctionToolStripButton.Click += new System.EventHandler(this.SaveFunctionToolStripButton_Click);
            // 
            // UserFunctions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxListView);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UserFunctions";
            this.Size = new System.Drawing.Size(227, 150);
            this.uxContextMenuStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView uxListView;
        private System.Windows.Forms.ColumnHeader uxFunction;
        private System.Windows.Forms.ColumnHeader uxSubtasks;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton addToolStripButton;
        private System.Windows.Forms.ToolStripButton deleteToolStripButton;
        private System.Windows.Forms.ToolStripButton editToolStripButton;
        private System.Windows.Forms.ContextMenuStrip uxContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newUserFunctionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteUserFunctionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem loadUserFunctionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveUserFunctionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog uxOpenFileDialog;
        private System.Windows.Forms.SaveFileDialog uxSaveFileDialog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton loadFunctionToolStripButton;
        private System.Windows.Forms.ToolStripButton SaveFunctionToolStripButton;
    }
}
