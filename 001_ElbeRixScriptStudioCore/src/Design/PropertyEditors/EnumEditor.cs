/*
 * Lets the property grid edit an enum-typed property from a drop-down, taking the enum type from
 * the property descriptor. A plain enum picks one value from a list. A [Flags] enum shows a check
 * box for each non-zero value and combines the checked ones with bitwise OR. Both paths label each
 * entry through GetText.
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
    /// Edits an enum property; a [Flags] enum gets a check box for each of its values. Each value
    /// is shown by its Description, or by its name where it has none.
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
            Array values = Enum.GetValues(enumType);
            if (!enumType.IsDefined(typeof(FlagsAttribute), false))
            {
                ListBox listBox = new ListBox();
                foreach (object item in values)
                {
                    listBox.Items.Add(GetText(item));
                }
                // Array.IndexOf gives -1 for a value not in the list, which leaves nothing
                // selected; the old value is then returned unless the user clicks an entry.
                listBox.SelectedIndex = Array.IndexOf(values, value);
                listBox.Click += delegate { editorService.CloseDropDown(); };
                editorService.DropDownControl(listBox);
                return listBox.SelectedIndex < 0 ? value : values.GetValue(listBox.SelectedIndex);
            }

            long flags = Convert.ToInt64(value);
            List<long> shownFlags = new List<long>();
            CheckedListBox checkedListBox = new CheckedListBox();
            checkedListBox.CheckOnClick = true;
            foreach (object item in values)
            {
                long itemFlags = Convert.ToInt64(item);
                // A zero value has no bits to test, so it gets no check box; clearing every box
                // yields zero.
                if (itemFlags != 0)
                {
                    shownFlags.Add(itemFlags);
                    // A box starts checked only when all its bits are set. Example: with Read=1,
                    // Write=2, ReadWrite=3 and value 1, only Read is checked, because 1 & 2 is 0
                    // and 1 & 3 is 1, not 3.
                    checkedListBox.Items.Add(GetText(item), (flags & itemFlags) == itemFlags);
                }
            }
            // No click handler closes this list, so several boxes can be toggled before the
            // drop-down closes.
            editorService.DropDownControl(checkedListBox);
            long result = 0;
            foreach (int index in checkedListBox.CheckedIndices)
            {
                // shownFlags holds the values in the list's order, so each checked index maps back
                // to its bits; checking a combined value such as ReadWrite sets all of its bits.
                result |= shownFlags[index];
            }
            return Enum.ToObject(enumType, result);
        }

        private static string GetText(object item)
        {
            // The value's name from ToString finds the enum field that carries the Description
            // attribute.
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(item.GetType().GetField(item.ToString()), typeof(DescriptionAttribute));
            return description == null ? item.ToString() : description.Description;
        }
    }
}
