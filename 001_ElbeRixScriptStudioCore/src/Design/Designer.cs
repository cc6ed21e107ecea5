/*
 * Places a toolbox, a design surface and a property panel side by side in one row of three columns
 * sized 20, 55 and 25 percent, and exposes each part to callers. The class does not link the parts
 * to each other.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Design
{
    public class Designer : UserControl
    {
        #region Public properties

        public Designer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Callers connect the parts through these properties, for example by assigning
        /// DesignSurface to DesignProperties.ReferencedDesignSurface.
        /// </summary>
        public DesignSurface DesignSurface
        {
            get { return uxDesignSurface; }
        }

        /// <summary>
        /// Returns the Toolbox control.
        /// </summary>
        public Toolbox TaskTree
        {
            get { return uxTaskTree; }
        }

        public DesignProperties DesignProperties
        {
            get { return uxDesignProperties; }
        }

        #endregion Public properties

        #region Windows generated code

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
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
            this.uxTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.uxDesignSurface = new ElbeRix.ScriptStudio.Core.Design.DesignSurface();
            this.uxTaskTree = new ElbeRix.ScriptStudio.Core.Design.Toolbox();
            this.uxDesignProperties = new ElbeRix.ScriptStudio.Core.Design.DesignProperties();
            this.uxTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxTableLayoutPanel
            // 
            this.uxTableLayoutPanel.ColumnCount = 3;
            this.uxTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.uxTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.uxTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.uxTableLayoutPanel.Controls.Add(this.uxDesignSurface, 1, 0);
            this.uxTableLayoutPanel.Controls.Add(this.uxTaskTree, 0, 0);
            this.uxTableLayoutPanel.Controls.Add(this.uxDesignProperties, 2, 0);
            this.uxTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.uxTableLayoutPanel.Name = "uxTableLayoutPanel";
            this.uxTableLayoutPanel.RowCount = 1;
            this.uxTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.uxTableLayoutPanel.Size = new System.Drawing.Size(872, 549);
            this.uxTableLayoutPanel.TabIndex = 0;
            // 
            // uxDesignSurface
            // 
            this.uxDesignSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxDesignSurface.Location = new System.Drawing.Point(177, 3);
            this.uxDesignSurface.Name = "uxDesignSurface";
            this.uxDesignSurface.Size = new System.Drawing.Size(473, 543);
            this.uxDesignSurface.TabIndex = 0;
            // 
            // uxTaskTree
            // 
            this.uxTaskTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTaskTree.Location = new System.Drawing.Point(3, 3);
            this.uxTaskTree.Name = "uxTaskTree";
            this.uxTaskTree.Size = new System.Drawing.Size(168, 543);
            this.uxTaskTree.TabIndex = 1;
            // 
            // uxDesignProperties
            // 
            this.uxDesignProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxDesignProperties.Location = new System.Drawing.Point(656, 3);
            this.uxDesignProperties.Name = "uxDesignProperties";
            this.uxDesignProperties.Size = new System.Drawing.Size(213, 543);
            this.uxDesignProperties.TabIndex = 2;
            // 
            // Designer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxTableLayoutPanel);
            this.Name = "Designer";
            this.Size = new System.Drawing.Size(872, 549);
            this.uxTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        private TableLayoutPanel uxTableLayoutPanel;

        private DesignSurface uxDesignSurface;

        private Toolbox uxTaskTree;

        private DesignProperties uxDesignProperties;

        #endregion Component Designer generated code

        #endregion Windows generated code
    }
}
