namespace ElbeRix.ScriptStudio.Core.Design
{
    partial class DesignSurface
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
            this.uxContainedDesignSurface = new ContainedDesignSurface();
            this.uxNavigate = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // uxContainedDesignSurface
            // 
            this.uxContainedDesignSurface.AllowDrop = true;
            this.uxContainedDesignSurface.Location = new System.Drawing.Point(16000, 5000);
            this.uxContainedDesignSurface.Name = "uxContainedDesignSurface";
            this.uxContainedDesignSurface.Size = new System.Drawing.Size(0x7fff, 0x7fff);
            this.uxContainedDesignSurface.TabIndex = 0;
            // 
            // uxNavigate
            // 
            this.uxNavigate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxNavigate.FlatAppearance.BorderSize = 0;
            this.uxNavigate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.uxNavigate.Image = Properties.Resources.AlignTableCellMiddleLeftJustHS;
            this.uxNavigate.Location = new System.Drawing.Point(286, 257);
            this.uxNavigate.Name = "uxNavigate";
            this.uxNavigate.Size = new System.Drawing.Size(18, 18);
            this.uxNavigate.TabIndex = 1;
            this.toolTip1.SetToolTip(this.uxNavigate, "Navigate");
            this.uxNavigate.UseVisualStyleBackColor = false;
            this.uxNavigate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uxNavigate_MouseDown);
            // 
            // DesignSurface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxNavigate);
            this.Controls.Add(this.uxContainedDesignSurface);
            this.Name = "DesignSurface";
            this.Size = new System.Drawing.Size(311, 282);
            this.Load += new System.EventHandler(this.DesignSurface_Load);
            this.SizeChanged += new System.EventHandler(this.DesignSurface_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

        internal ContainedDesignSurface uxContainedDesignSurface;
        private System.Windows.Forms.Button uxNavigate;
        private System.Windows.Forms.ToolTip toolTip1;


    }
}
