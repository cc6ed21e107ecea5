/*
 * Shows a drop-down list whose entries a derived class supplies through AddListBoxItems. It
 * returns the entry the user clicks, or the old value when nothing is selected. The list is
 * rebuilt on every edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
    /// <summary>
    /// Edits a text property by picking one of the items that the derived editor lists.
    /// </summary>
    public abstract class DropDownEditor : UITypeEditor
    {
        public abstract List<string> AddListBoxItems();

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            ListBox listBox = new ListBox();
            listBox.Items.AddRange(this.AddListBoxItems().ToArray());
            // When value is not among the entries, no entry starts selected, and the old value
            // comes back unless the user picks one.
            listBox.SelectedItem = value;
            // DropDownControl returns once the drop-down closes, and a click on the list closes it
            // with the clicked entry selected.
            listBox.Click += delegate { editorService.CloseDropDown(); };
            editorService.DropDownControl(listBox);
            return listBox.SelectedItem == null ? value : listBox.SelectedItem;
        }
    }
}
