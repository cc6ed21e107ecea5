namespace ElbeRix.Utilities.Update
{
	partial class UpgradeForm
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
			this.uxClose = new System.Windows.Forms.Button();
			this.uxUpgrade = new System.Windows.Forms.Button();
			this.uxUpgradeControl = new ElbeRix.Utilities.Update.UpgradeControl();
			this.SuspendLayout();
			// 
			// uxClose
			// 
			this.uxClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxClose.Location = new System.Drawing.Point(207, 161);
			this.uxClose.Name = "uxClose";
			this.uxClose.Size = new System.Drawing.Size(75, 23);
			this.uxClose.TabIndex = 1;
			this.uxClose.Text = "Close";
			this.uxClose.UseVisualStyleBackColor = true;
			this.uxClose.Click += new System.EventHandler(this.uxClose_Click);
			// 
			// uxUpgrade
			// 
			this.uxUpgrade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxUpgrade.Location = new System.Drawing.Point(126, 161);
			this.uxUpgrade.Name = "uxUpgrade";
			this.uxUpgrade.Size = new System.Drawing.Size(75, 23);
			this.uxUpgrade.TabIndex = 0;
			this.uxUpgrade.Text = "Upgrade...";
			this.uxUpgrade.Visible = false;
			this.uxUpgrade.Click += new System.EventHandler(this.uxUpgrade_Click);
			// 
			// uxUpgradeControl
			// 
			this.uxUpgradeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.uxUpgradeControl.ApplicationName = "this application";
			this.uxUpgradeControl.LocalVersion = null;
			this.uxUpgradeControl.Location = new System.Drawing.Point(12, 12);
			this.uxUpgradeControl.Name = "uxUpgradeControl";
			this.uxUpgradeControl.Size = new System.Drawing.Size(270, 140);
			this.uxUpgradeControl.TabIndex = 2;
			this.uxUpgradeControl.Url = null;
			// 
			// UpgradeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(294, 193);
			this.Controls.Add(this.uxUpgradeControl);
			this.Controls.Add(this.uxUpgrade);
			this.Controls.Add(this.uxClose);
			this.Name = "UpgradeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Upgrade Information";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button uxClose;
		private System.Windows.Forms.Button uxUpgrade;
		private UpgradeControl uxUpgradeControl;
	}
}
