namespace ElbeRix.ScriptStudio.Core.Navigation
{
    partial class Navigation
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.uxContainerTree = new ElbeRix.ScriptStudio.Core.Navigation.ContainerTree();
            this.uxBirdsEyeView = new ElbeRix.ScriptStudio.Core.Design.BirdsEyeView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.uxContainerTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.uxBirdsEyeView);
            this.splitContainer1.Size = new System.Drawing.Size(488, 185);
            this.splitContainer1.SplitterDistance = 113;
            this.splitContainer1.TabIndex = 0;
            // 
            // uxContainerTree
            // 
            this.uxContainerTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxContainerTree.Location = new System.Drawing.Point(0, 0);
            this.uxContainerTree.Name = "uxContainerTree";
            this.uxContainerTree.ReferencedDesignSurface = null;
            this.uxContainerTree.Size = new System.Drawing.Size(113, 185);
            this.uxContainerTree.TabIndex = 0;
            // 
            // uxBirdsEyeView
            // 
            this.uxBirdsEyeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(201)))), ((int)(((byte)(165)))));
            this.uxBirdsEyeView.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.uxBirdsEyeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxBirdsEyeView.Location = new System.Drawing.Point(0, 0);
            this.uxBirdsEyeView.Name = "uxBirdsEyeView";
            this.uxBirdsEyeView.Size = new System.Drawing.Size(371, 185);
            this.uxBirdsEyeView.TabIndex = 0;
            // 
            // Navigation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "Navigation";
            this.Size = new System.Drawing.Size(488, 185);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private ContainerTree uxContainerTree;
        private ElbeRix.ScriptStudio.Core.Design.BirdsEyeView uxBirdsEyeView;
    }
}
