namespace ElbeRix.ScriptStudio.GenericTasks.Forms
{
    partial class BrowseRegistryForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode classesRootDummyNode = new System.Windows.Forms.TreeNode("Dummy");
            System.Windows.Forms.TreeNode classesRootNode = new System.Windows.Forms.TreeNode("ClassesRoot", new System.Windows.Forms.TreeNode[] {
            classesRootDummyNode});
            System.Windows.Forms.TreeNode currentConfigDummyNode = new System.Windows.Forms.TreeNode("Dummy");
            System.Windows.Forms.TreeNode currentConfigNode = new System.Windows.Forms.TreeNode("CurrentConfig", new System.Windows.Forms.TreeNode[] {
            currentConfigDummyNode});
            System.Windows.Forms.TreeNode currentUserDummyNode = new System.Windows.Forms.TreeNode("Dummy");
            System.Windows.Forms.TreeNode currentUserNode = new System.Windows.Forms.TreeNode("CurrentUser", new System.Windows.Forms.TreeNode[] {
            currentUserDummyNode});
            System.Windows.Forms.TreeNode dynDataDummyNode = new System.Windows.Forms.TreeNode("Dummy");
            System.Windows.Forms.TreeNode dynDataNode = new System.Windows.Forms.TreeNode("DynData", new System.Windows.Forms.TreeNode[] {
            dynDataDummyNode});
            System.Windows.Forms.TreeNode localMachineDummyNode = new System.Windows.Forms.TreeNode("Dummy");
            System.Windows.Forms.TreeNode localMachineNode = new System.Windows.Forms.TreeNode("LocalMachine", new System.Windows.Forms.TreeNode[] {
            localMachineDummyNode});
            System.Windows.Forms.TreeNode performanceDataDummyNode = new System.Windows.Forms.TreeNode("Dummy");
            System.Windows.Forms.TreeNode performanceDataNode = new System.Windows.Forms.TreeNode("PerformanceData", new System.Windows.Forms.TreeNode[] {
            performanceDataDummyNode});
            System.Windows.Forms.TreeNode usersDummyNode = new System.Windows.Forms.TreeNode("Dummy");
            System.Windows.Forms.TreeNode usersNode = new System.Windows.Forms.TreeNode("Users", new System.Windows.Forms.TreeNode[] {
            usersDummyNode});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseRegistryForm));
            this.uxTree = new System.Windows.Forms.TreeView();
            this.uxImageList = new System.Windows.Forms.ImageList(this.components);
            this.uxOK = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            this.uxValuesList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // uxTree
            // 
            this.uxTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxTree.HideSelection = false;
            this.uxTree.ImageIndex = 0;
            this.uxTree.ImageList = this.uxImageList;
            this.uxTree.Location = new System.Drawing.Point(12, 12);
            this.uxTree.Name = "uxTree";
            classesRootDummyNode.Name = "";
            classesRootDummyNode.Text = "Dummy";
            classesRootNode.Name = "Node0";
            classesRootNode.Text = "ClassesRoot";
            currentConfigDummyNode.Name = "Node8";
            currentConfigDummyNode.Text = "Dummy";
            currentConfigNode.Name = "Node1";
            currentConfigNode.Text = "CurrentConfig";
            currentUserDummyNode.Name = "Node9";
            currentUserDummyNode.Text = "Dummy";
            currentUserNode.Name = "Node2";
            currentUserNode.Text = "CurrentUser";
            dynDataDummyNode.Name = "Node10";
            dynDataDummyNode.Text = "Dummy";
            dynDataNode.Name = "Node3";
            dynDataNode.Text = "DynData";
            localMachineDummyNode.Name = "Node11";
            localMachineDummyNode.Text = "Dummy";
            localMachineNode.Name = "Node4";
            localMachineNode.Text = "LocalMachine";
            performanceDataDummyNode.Name = "Node12";
            performanceDataDummyNode.Text = "Dummy";
            performanceDataNode.Name = "Node5";
            performanceDataNode.Text = "PerformanceData";
            usersDummyNode.Name = "Node13";
            usersDummyNode.Text = "Dummy";
            usersNode.Name = "Node6";
            usersNode.Text = "Users";
            this.uxTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            classesRootNode,
            currentConfigNode,
            currentUserNode,
            dynDataNode,
            localMachineNode,
            performanceDataNode,
            usersNode});
            this.uxTree.SelectedImageIndex = 0;
            this.uxTree.Size = new System.Drawing.Size(408, 454);
            this.uxTree.TabIndex = 0;
            this.uxTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.uxTree_BeforeExpand);
            this.uxTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.uxTree_AfterSelect);
            // 
            // uxImageList
            // 
            this.uxImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("uxImageList.ImageStream")));
            this.uxImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.uxImageList.Images.SetKeyName(0, "RegistryFolder.png");
            this.uxImageList.Images.SetKeyName(1, "RegistryValue.png");
            // 
            // uxOK
            // 
            this.uxOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.Location = new System.Drawing.Point(537, 472);
            this.uxOK.Name = "uxOK";
            this.uxOK.Size = new System.Drawing.Size(75, 23);
            this.uxOK.TabIndex = 1;
            this.uxOK.Text = "OK";
            this.uxOK.UseVisualStyleBackColor = true;
            // 
            // uxCancel
            // 
            this.uxCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Location = new System.Drawing.Point(618, 472);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new System.Drawing.Size(75, 23);
            this.uxCancel.TabIndex = 2;
            this.uxCancel.Text = "Cancel";
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // uxValuesList
            // 
            this.uxValuesList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxValuesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.uxValuesList.HideSelection = false;
            this.uxValuesList.Location = new System.Drawing.Point(426, 12);
            this.uxValuesList.Name = "uxValuesList";
            this.uxValuesList.Size = new System.Drawing.Size(267, 454);
            this.uxValuesList.SmallImageList = this.uxImageList;
            this.uxValuesList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.uxValuesList.TabIndex = 3;
            this.uxValuesList.UseCompatibleStateImageBehavior = false;
            this.uxValuesList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Value";
            this.columnHeader1.Width = 182;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 78;
            // 
            // BrowseRegistryForm
            // 
            this.AcceptButton = this.uxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(705, 507);
            this.Controls.Add(this.uxValuesList);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxOK);
            this.Controls.Add(this.uxTree);
            this.Name = "BrowseRegistryForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Browse Registry";
            this.Load += new System.EventHandler(this.BrowseRegistryForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrowseRegistryForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView uxTree;
        private System.Windows.Forms.Button uxOK;
        private System.Windows.Forms.Button uxCancel;
        private System.Windows.Forms.ListView uxValuesList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList uxImageList;
    }
}
