using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Design
{
    partial class ContainedDesignSurface
    {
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
            this.uxContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.uxPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uxNavigationHistoryTimer = new System.Windows.Forms.Timer(this.components);
            this.uxNotStolenTimer = new System.Windows.Forms.Timer(this.components);
            this.uxContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxContextMenuStrip
            // 
            this.uxContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxPasteToolStripMenuItem});
            this.uxContextMenuStrip.Name = "uxContextMenuStrip";
            this.uxContextMenuStrip.Size = new System.Drawing.Size(103, 26);
            // 
            // uxPasteToolStripMenuItem
            // 
            this.uxPasteToolStripMenuItem.Name = "uxPasteToolStripMenuItem";
            this.uxPasteToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.uxPasteToolStripMenuItem.Text = "Paste";
            this.uxPasteToolStripMenuItem.Click += new System.EventHandler(this.uxPasteToolStripMenuItem_Click);
            // 
            // uxNavigationHistoryTimer
            // 
            this.uxNavigationHistoryTimer.Interval = 1500;
            this.uxNavigationHistoryTimer.Tick += new System.EventHandler(this.uxNavigationHistoryTimer_Tick);
            // 
            // uxNotStolenTimer
            // 
            this.uxNotStolenTimer.Interval = 60000;
            this.uxNotStolenTimer.Tick += new System.EventHandler(this.uxNotStolenTimer_Tick);
            // 
            // ContainedDesignSurface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.uxContextMenuStrip;
            this.Name = "ContainedDesignSurface";
            this.Size = new System.Drawing.Size(131, 111);
            this.Load += new System.EventHandler(this.ContainedDesignSurface_Load);
            this.Click += new System.EventHandler(this.ContainedDesignSurface_Click);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ContainedDesignSurface_MouseMove);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ContainedDesignSurface_DragDrop);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ContainedDesignSurface_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ContainedDesignSurface_MouseUp);
            this.Move += new System.EventHandler(this.ContainedDesignSurface_Move);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ContainedDesignSurface_DragEnter);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.ContainedDesignSurface_ControlRemoved);
            this.MouseEnter += new System.EventHandler(this.ContainedDesignSurface_MouseEnter);
            this.uxContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
