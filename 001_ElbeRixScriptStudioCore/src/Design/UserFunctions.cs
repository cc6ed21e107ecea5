/*
 * Shows the user-defined functions of a design surface's program in a list with their task counts,
 * and lets the user add, rename, delete, drag, load and save them. Setting ReferencedDesignSurface
 * moves the FunctionListChanged subscription from the old program to the new one, shows or hides
 * the control, and rebuilds the list. Function list changes, and task list changes in functions
 * added while attached, all call RefreshView. Toolbar buttons and context menu items call the same
 * Add, Edit, Delete, Open and Save methods, which act on the first selected item by its displayed
 * name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Serialization;

namespace ElbeRix.ScriptStudio.Core.Design
{
    public partial class UserFunctions : UserControl
    {
        private DesignSurface _referencedDesignSurface;
        /// <summary>
        /// The setter detaches the handler from the previous program before replacing the surface,
        /// so the list stops reacting to a program it no longer shows. With null, the control is
        /// hidden and RefreshView leaves the old items in place.
        /// </summary>
        public DesignSurface ReferencedDesignSurface
        {
            get { return _referencedDesignSurface; }
            set 
            { 
                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.Program.FunctionListChanged -= Program_FunctionListChanged;
                }
                _referencedDesignSurface = value;

                if (_referencedDesignSurface != null)
                {
                    _referencedDesignSurface.Program.FunctionListChanged += Program_FunctionListChanged;
                    this.Visible = true;
                }
                else
                {
                    this.Visible = false;
                }

                RefreshView();
            }
        }

        public UserFunctions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds every item from scratch. Tag holds the UserFunction so dragging can recover the
        /// object, and the second column holds the task count. The list sorts ascending by name, so
        /// item order need not match program order; that is why Save looks functions up by name
        /// rather than by index.
        /// </summary>
        private void RefreshView()
        {
            if (ReferencedDesignSurface != null)
            {
                uxListView.Items.Clear();
                ListViewItem lvitem;
                foreach (UserFunction f in ReferencedDesignSurface.Program.UserFunctions)
                {
                    lvitem = uxListView.Items.Add(f.Name);
                    lvitem.Tag = f;
                    lvitem.SubItems.Add(f.Tasks.Count.ToString());
                }
            }
        }

        /// <summary>
        /// Drags the UserFunction object itself, with the Copy effect, from the first selected
        /// item. Items whose Tag is not a UserFunction start no drag.
        /// </summary>
        private void uxListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left && uxListView.SelectedItems.Count > 0)
            {
                ListViewItem lvitem = uxListView.SelectedItems[0];
                UserFunction n = lvitem.Tag as UserFunction;
                if (n != null)
                {
                    DoDragDrop(n, DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Selects the item under the pointer on any button press. The context menu commands read
        /// SelectedItems, so this makes them act on the clicked row.
        /// </summary>
        private void uxListView_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem lvitem = uxListView.GetItemAt(e.X, e.Y);
            if (lvitem != null)
            {
                lvitem.Selected = true;
            }
        }

        /// <summary>
        /// Only ItemAdded gets extra work: e.NewIndex locates the new function so its
        /// TaskListChanged can update the task count column. Every change type ends in a full
        /// refresh.
        /// </summary>
        private void Program_FunctionListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                ReferencedDesignSurface.Program.UserFunctions[e.NewIndex].TaskListChanged += OnTaskListInFunctionChanged;
            }

            
            RefreshView();
        }

        private void OnTaskListInFunctionChanged(object sender, ListChangedEventArgs e)
        {
            RefreshView();
        }

        private void addToolStripButton_Click(object sender, EventArgs e)
        {
            Add();
        }

        private void deleteToolStripButton_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void editToolStripButton_Click(object sender, EventArgs e)
        {
            Edit();
        }

        private void newUserFunctionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Add();
        }

        private void deleteUserFunctionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Delete();
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Edit();
        }

        private void Add()
        {
            ReferencedDesignSurface.CreateUserDefinedFunction();
        }

        /// <summary>
        /// Passes the displayed name as the old name and leaves the rename itself to the surface.
        /// Nothing happens if no item is selected.
        /// </summary>
        private void Edit()
        {
            if (uxListView.SelectedItems.Count > 0)
            {
                string oldName = uxListView.SelectedItems[0].Text;
                ReferencedDesignSurface.EditUserDefinedFunction(oldName);
            }
        }

        /// <summary>
        /// Removes the function only when the user answers Yes in the confirmation box.
        /// </summary>
        private void Delete()
        {
            if (uxListView.SelectedItems.Count > 0)
            {
                string name = uxListView.SelectedItems[0].Text;
                DialogResult r = MessageBox.Show(string.Format("Are you sure you want to delete function '{0}'?",name), "Delete User Function", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.Yes)
                {
                    ReferencedDesignSurface.RemoveUserDefinedFunction(name);
                }
            }
        }

        private void loadUserFunctionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Open();
        }

        private void saveUserFunctionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void loadFunctionToolStripButton_Click(object sender, EventArgs e)
        {
            Open();
        }

        private void SaveFunctionToolStripButton_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Loads the chosen file into the referenced program. The first filter entry makes .ssuf
        /// the default choice, and a cancelled dialog loads nothing.
        /// </summary>
        private void Open()
        {
            uxOpenFileDialog.AddExtension = true;
            uxOpenFileDialog.DefaultExt = "ssuf";
            uxOpenFileDialog.Filter = "SSUF Script Files (*.ssuf)|*.ssuf|All files (*.*)|*.*";
            DialogResult dlgResult = uxOpenFileDialog.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                ProgramSerialization.LoadUserFunction(uxOpenFileDialog.FileName, ReferencedDesignSurface.Program);
            }
        }

        /// <summary>
        /// The suggested file name is the function name plus the extension, so a function named
        /// Init suggests Init.ssuf. The function is then found by the first exact name match. If no
        /// function has that name, the method throws InvalidOperationException, for example when
        /// the list is stale.
        /// </summary>
        private void Save()
        {
            if (uxListView.SelectedItems.Count > 0)
            {
                string name = uxListView.SelectedItems[0].Text;
                uxSaveFileDialog.FileName = name + ".ssuf";
                uxSaveFileDialog.AddExtension = true;
                uxSaveFileDialog.DefaultExt = "ssuf";
                uxSaveFileDialog.Filter = "SSUF Script Files (*.ssuf)|*.ssuf|All files (*.*)|*.*";
                DialogResult dlgResult = uxSaveFileDialog.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    UserFunction functionToSave = null;
                    foreach (UserFunction f in ReferencedDesignSurface.Program.UserFunctions)
                    {
                        if (f.Name == name)
                        {
                            functionToSave = f;
                            break;
                        }
                    }
                    if (functionToSave == null)
                    {
                        throw new InvalidOperationException(String.Format("Function '{0}' not found.", name));
                    }
                    ProgramSerialization.SaveUserFunction(functionToSave, uxSaveFileDialog.FileName);
                }
            }
        }
    }
}
