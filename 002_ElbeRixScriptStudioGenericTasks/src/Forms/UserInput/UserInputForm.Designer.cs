namespace ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput {
    partial class UserInputForm {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
			this.uxOK = new System.Windows.Forms.Button();
			this.uxCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// uxOK
			// 
			this.uxOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxOK.Location = new System.Drawing.Point(196, 152);
			this.uxOK.Name = "uxOK";
			this.uxOK.Size = new System.Drawing.Size(75, 23);
			this.uxOK.TabIndex = 0;
			this.uxOK.Text = "OK";
			this.uxOK.UseVisualStyleBackColor = true;
			// 
			// uxCancel
			// 
			this.uxCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Location = new System.Drawing.Point(277, 152);
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Size = new System.Drawing.Size(75, 23);
			this.uxCancel.TabIndex = 1;
			this.uxCancel.Text = "Cancel";
			this.uxCancel.UseVisualStyleBackColor = true;
			// 
			// UserInputForm
			// 
			this.AcceptButton = this.uxOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uxCancel;
			this.ClientSize = new System.Drawing.Size(364, 187);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxOK);
			this.MaximumSize = new System.Drawing.Size(30000, 223);
			this.MinimumSize = new System.Drawing.Size(196, 223);
			this.Name = "UserInputForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "User Input";
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button uxOK;
		private System.Windows.Forms.Button uxCancel;
    }
}
