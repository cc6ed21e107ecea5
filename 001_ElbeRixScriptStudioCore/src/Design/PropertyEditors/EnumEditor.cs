using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
    /// <summary>
    /// Edits an enum property; a [Flags] enum gets a check box for each of its values.
    /// </summary>
    public class EnumEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            Type enumType = context.PropertyDescriptor.PropertyType;
            if (!enumType.IsDefined(typeof(FlagsAttribute), false))
            {
                ListBox listBox = new ListBox();
                listBox.Items.AddRange(Enum.GetNames(enumType));
                listBox.SelectedItem = value.ToString();
                listBox.Click += delegate { editorService.CloseDropDown(); };
                editorService.DropDownControl(listBox);
                return listBox.SelectedItem == null ? value : Enum.Parse(enumType, (string)listBox.SelectedItem);
            }

            long flags = Convert.ToInt64(value);
            CheckedListBox checkedListBox = new CheckedListBox();
            checkedListBox.CheckOnClick = true;
            foreach (object item in Enum.GetValues(enumType))
            {
                long itemFlags = Convert.ToInt64(item);
                if (itemFlags != 0)
                {
                    checkedListBox.Items.Add(item, (flags & itemFlags) == itemFlags);
                }
            }
            editorService.DropDownControl(checkedListBox);
            long result = 0;
            foreach (object item in checkedListBox.CheckedItems)
            {
                result |= Convert.ToInt64(item);
            }
            return Enum.ToObject(enumType, result);
        }
    }
}
