namespace ElbeRix.ScriptStudio.Core.Connections
{
    partial class OutputSocketControl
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
            this.SuspendLayout();
            // 
            // OutputSocketControl
            // 
            this.AllowDrop = true;
            this.Name = "OutputSocketControl";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OutputSocketControl_MouseDown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OutputSocketControl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OutputSocketControl_DragEnter);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
