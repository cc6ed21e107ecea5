/*
 * Edits a RegistryTask in a dialog through a BindingSource: the operation, hive, key path, value
 * name, data type and value boxes are each bound to a task property. The combo boxes are filled
 * with enum names after InitializeComponent has created them. RefreshView enables only the fields
 * the selected operation uses, on load and whenever the operation changes. Browse opens a
 * BrowseRegistryForm seeded from the current boxes and copies its choice back. Values reach the
 * task through EndEdit, which runs after a confirmed browse and when the form closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.GenericTasks.Forms {
	public class EditRegistryValueForm : Form {

    private RegistryTask _task;
    private IContainer components;
    private Label label1;
    private TextBox uxKeyPath;
    private TextBox uxValueName;
    private Label uxValueNameLabel;
    private ComboBox uxHive;
    private Label label3;
    private BindingSource registryTaskBindingSource;
    private ComboBox uxDataType;
    private Label uxDataTypeLabel;
    private ComboBox uxOperation;
    private Label label5;
    private Button uxOK;
    private Button uxBrowse;
    private Label label6;
    private Label uxValueLabel;
    private TextBox uxValue;

    RegistryTask Task { get { return _task; } set { _task = value; } }

    public EditRegistryValueForm() {
      InitializeComponent();
      CommonConstructor();
    }

    /// <summary>
    /// Pointing the binding source at this instance replaces the designer's typeof(RegistryTask)
    /// source, so the bound boxes show and edit this task.
    /// </summary>
    public EditRegistryValueForm(RegistryTask registryTask) {
      InitializeComponent();
      CommonConstructor();

      this.Task = registryTask;
      registryTaskBindingSource.DataSource = registryTask;
    }

    /// <summary>
    /// The combo boxes list enum names, so their Text parses back in uxBrowse_Click and
    /// RefreshView.
    /// </summary>
    void CommonConstructor() {
      uxHive.Items.AddRange(Enum.GetNames(typeof(Microsoft.Win32.RegistryHive)));
      uxOperation.Items.AddRange(Enum.GetNames(typeof(RegistryOperation)));
      uxDataType.Items.AddRange(Enum.GetNames(typeof(Microsoft.Win32.RegistryValueKind)));
    }
    private void uxBrowse_Click(object sender, EventArgs e) {
      BrowseRegistryForm f = new BrowseRegistryForm();
      // A hive box left empty or holding other text than a RegistryHive name starts at CurrentUser.
      Microsoft.Win32.RegistryHive hive;
      f.Hive = Enum.TryParse(uxHive.Text, out hive) ? hive : Microsoft.Win32.RegistryHive.CurrentUser;
      f.KeyPath = uxKeyPath.Text;
      f.ValueName = uxValueName.Text;
      var result = f.ShowDialog();
      // Only an OK result copies the browsed hive, key and value name back, and EndEdit then
      // writes them into the task at once.
      if (result == DialogResult.OK) {
        uxHive.Text = f.Hive.ToString();
        uxKeyPath.Text = f.KeyPath;
        uxValueName.Text = f.ValueName;
        EndEdit();
      }
      // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
      f.Dispose();
    }
    private void EditRegistryValueForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // uxOK carries DialogResult.OK and is the AcceptButton, so clicking it or pressing Enter
      // lands here; closing any other way skips this write.
      if (this.DialogResult == DialogResult.OK)
      {
        EndEdit();
      }
    }

    /// <summary>
    /// Mono's EndEdit does not pull the bound controls' values into the task as .NET's does, so
    /// each binding writes its control's value first.
    /// </summary>
    void EndEdit() {
      foreach (Control control in Controls)
        foreach (Binding binding in control.DataBindings)
          binding.WriteValue();
      registryTaskBindingSource.EndEdit();
    }
    private void uxOperation_SelectedIndexChanged(object sender, EventArgs e) {
      RefreshView();
    }

    private void EditRegistryValueForm_Load(object sender, EventArgs e) {
      RefreshView();
    }

    /// <summary>
    /// All value fields start disabled and the switch re-enables the ones the operation uses, while
    /// hive and key path stay enabled for every operation. For example, SetValue enables value
    /// name, value and data type, and DeleteValue enables only the value name. Enum.Parse throws
    /// ArgumentException when the operation text is empty or is not a RegistryOperation name.
    /// </summary>
    void RefreshView() {
      uxValueName.Enabled = false;
      uxValueNameLabel.Enabled = false;
      uxValue.Enabled = false;
      uxValueLabel.Enabled = false;

      uxDataType.Enabled = false;
      uxDataTypeLabel.Enabled = false;

      RegistryOperation op = (RegistryOperation)Enum.Parse(typeof(RegistryOperation), uxOperation.Text);
      

      switch (op) {
        case RegistryOperation.SetValue:

          uxValueName.Enabled = true;
          uxValueNameLabel.Enabled = true;

          uxValue.Enabled = true;
          uxValueLabel.Enabled = true;

          uxDataType.Enabled = true;
          uxDataTypeLabel.Enabled = true;
          break;
        case RegistryOperation.QueryValue:
        case RegistryOperation.DeleteValue:
        case RegistryOperation.ValueExists:

          uxValueName.Enabled = true;
          uxValueNameLabel.Enabled = true;
          break;
        case RegistryOperation.AddKey:
        case RegistryOperation.DeleteKey:
        case RegistryOperation.EnumerateKeys:
        case RegistryOperation.EnumerateValues:
        case RegistryOperation.KeyExists:

          break;
        default:
          throw new NotImplementedException();
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.label1 = new System.Windows.Forms.Label();
      this.uxKeyPath = new System.Windows.Forms.TextBox();
      this.registryTaskBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.uxValueName = new System.Windows.Forms.TextBox();
      this.uxValueNameLabel = new System.Windows.Forms.Label();
      this.uxHive = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.uxDataType = new System.Windows.Forms.ComboBox();
      this.uxDataTypeLabel = new System.Windows.Forms.Label();
      this.uxOperation = new System.Windows.Forms.ComboBox();
      this.label5 = new System.Windows.Forms.Label();
      this.uxOK = new System.Windows.Forms.Button();
      this.uxBrowse = new System.Windows.Forms.Button();
      this.label6 = new System.Windows.Forms.Label();
      this.uxValueLabel = new System.Windows.Forms.Label();
      this.uxValue = new System.Windows.Forms.TextBox();
      ((System.ComponentModel.ISupportInitialize)(this.registryTaskBindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(16, 69);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(53, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Key Path:";
      // 
      // uxKeyPath
      // 
      this.uxKeyPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uxKeyPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.registryTaskBindingSource, "KeyPath", true));
      this.uxKeyPath.Location = new System.Drawing.Point(119, 66);
      this.uxKeyPath.Name = "uxKeyPath";
      this.uxKeyPath.Size = new System.Drawing.Size(339, 20);
      this.uxKeyPath.TabIndex = 1;
      // 
      // registryTaskBindingSource
      // 
      this.registryTaskBindingSource.AllowNew = false;
      this.registryTaskBindingSource.DataSource = typeof(RegistryTask);
      // 
      // uxValueName
      // 
      this.uxValueName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uxValueName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.registryTaskBindingSource, "ValueName", true));
      this.uxValueName.Location = new System.Drawing.Point(119, 92);
      this.uxValueName.Name = "uxValueName";
      this.uxValueName.Size = new System.Drawing.Size(339, 20);
      this.uxValueName.TabIndex = 3;
      // 
      // uxValueNameLabel
      // 
      this.uxValueNameLabel.AutoSize = true;
      this.uxValueNameLabel.Location = new System.Drawing.Point(16, 95);
      this.uxValueNameLabel.Name = "uxValueNameLabel";
      this.uxValueNameLabel.Size = new System.Drawing.Size(68, 13);
      this.uxValueNameLabel.TabIndex = 2;
      this.uxValueNameLabel.Text = "Value Name:";
      // 
      // uxHive
      // 
      this.uxHive.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.registryTaskBindingSource, "Hive", true));
      this.uxHive.FormattingEnabled = true;
      this.uxHive.Location = new System.Drawing.Point(119, 39);
      this.uxHive.Name = "uxHive";
      this.uxHive.Size = new System.Drawing.Size(133, 21);
      this.uxHive.TabIndex = 4;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(16, 42);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(32, 13);
      this.label3.TabIndex = 5;
      this.label3.Text = "Hive:";
      // 
      // uxDataType
      // 
      this.uxDataType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.registryTaskBindingSource, "RegistryValueKind", true));
      this.uxDataType.FormattingEnabled = true;
      this.uxDataType.Location = new System.Drawing.Point(119, 118);
      this.uxDataType.Name = "uxDataType";
      this.uxDataType.Size = new System.Drawing.Size(133, 21);
      this.uxDataType.TabIndex = 6;
      // 
      // uxDataTypeLabel
      // 
      this.uxDataTypeLabel.AutoSize = true;
      this.uxDataTypeLabel.Location = new System.Drawing.Point(16, 121);
      this.uxDataTypeLabel.Name = "uxDataTypeLabel";
      this.uxDataTypeLabel.Size = new System.Drawing.Size(60, 13);
      this.uxDataTypeLabel.TabIndex = 7;
      this.uxDataTypeLabel.Text = "Data Type:";
      // 
      // uxOperation
      // 
      this.uxOperation.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.registryTaskBindingSource, "RegistryOperation", true));
      this.uxOperation.FormattingEnabled = true;
      this.uxOperation.Location = new System.Drawing.Point(119, 12);
      this.uxOperation.Name = "uxOperation";
      this.uxOperation.Size = new System.Drawing.Size(133, 21);
      this.uxOperation.TabIndex = 8;
      this.uxOperation.SelectedIndexChanged += new System.EventHandler(this.uxOperation_SelectedIndexChanged);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(16, 15);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(97, 13);
      this.label5.TabIndex = 9;
      this.label5.Text = "Registry Operation:";
      // 
      // uxOK
      // 
      this.uxOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.uxOK.Location = new System.Drawing.Point(448, 243);
      this.uxOK.Name = "uxOK";
      this.uxOK.Size = new System.Drawing.Size(75, 23);
      this.uxOK.TabIndex = 10;
      this.uxOK.Text = "OK";
      this.uxOK.UseVisualStyleBackColor = true;
      // 
      // uxBrowse
      // 
      this.uxBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.uxBrowse.Location = new System.Drawing.Point(464, 39);
      this.uxBrowse.Name = "uxBrowse";
      this.uxBrowse.Size = new System.Drawing.Size(59, 73);
      this.uxBrowse.TabIndex = 12;
      this.uxBrowse.Text = "Browse...";
      this.uxBrowse.UseVisualStyleBackColor = true;
      this.uxBrowse.Click += new System.EventHandler(this.uxBrowse_Click);
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(258, 42);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(200, 23);
      this.label6.TabIndex = 13;
      this.label6.Text = "..............................................................................................";
      // 
      // uxValueLabel
      // 
      this.uxValueLabel.AutoSize = true;
      this.uxValueLabel.Location = new System.Drawing.Point(16, 148);
      this.uxValueLabel.Name = "uxValueLabel";
      this.uxValueLabel.Size = new System.Drawing.Size(37, 13);
      this.uxValueLabel.TabIndex = 14;
      this.uxValueLabel.Text = "Value:";
      // 
      // uxValue
      // 
      this.uxValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uxValue.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.registryTaskBindingSource, "Value", true));
      this.uxValue.Location = new System.Drawing.Point(119, 145);
      this.uxValue.Multiline = true;
      this.uxValue.Name = "uxValue";
      this.uxValue.Size = new System.Drawing.Size(339, 77);
      this.uxValue.TabIndex = 15;
      // 
      // EditRegistryValueForm
      // 
      this.AcceptButton = this.uxOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(535, 278);
      this.Controls.Add(this.uxValue);
      this.Controls.Add(this.uxValueLabel);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.uxBrowse);
      this.Controls.Add(this.uxOK);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.uxOperation);
      this.Controls.Add(this.uxDataTypeLabel);
      this.Controls.Add(this.uxDataType);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.uxHive);
      this.Controls.Add(this.uxValueName);
      this.Controls.Add(this.uxValueNameLabel);
      this.Controls.Add(this.uxKeyPath);
      this.Controls.Add(this.label1);
      this.Name = "EditRegistryValueForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Edit Registry Value";
      this.Load += new System.EventHandler(this.EditRegistryValueForm_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditRegistryValueForm_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.registryTaskBindingSource)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
	}
}
