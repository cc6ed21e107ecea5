namespace ElbeRix.Utilities.Update
{
	partial class UpgradeControl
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
			this.uxText = new System.Windows.Forms.RichTextBox();
			this.uxUpgradeComponent = new ElbeRix.Utilities.Update.UpgradeComponent(this.components);
			this.SuspendLayout();
			// 
			// uxText
			// 
			this.uxText.BackColor = System.Drawing.SystemColors.Control;
			this.uxText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uxText.Location = new System.Drawing.Point(0, 0);
			this.uxText.Name = "uxText";
			this.uxText.Size = new System.Drawing.Size(345, 208);
			this.uxText.TabIndex = 0;
			this.uxText.Text = "";
			this.uxText.VisibleChanged += new System.EventHandler(this.uxText_VisibleChanged);
			// 
			// uxUpgradeComponent
			// 
			this.uxUpgradeComponent.ApplicationVersionKey = null;
			this.uxUpgradeComponent.LatestVersion = null;
			this.uxUpgradeComponent.LocalVersion = null;
			this.uxUpgradeComponent.Timeout = 30000;
			this.uxUpgradeComponent.Url = null;
			// 
			// UpgradeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxText);
			this.Name = "UpgradeControl";
			this.Size = new System.Drawing.Size(345, 208);
			this.Load += new System.EventHandler(this.UpgradeControl_Load);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.RichTextBox uxText;
		private UpgradeComponent uxUpgradeComponent;
	}
}
