/*
 * Modal property editor for condition strings on task cores. It opens an expression form for a
 * bool-typed expression in the task's parent snippet, seeded with the current text. The property
 * gets the edited expression on OK and keeps its original value otherwise. The instance being
 * edited must be a TaskCore.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Expressions;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
    class ConditionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            string oldCondition = value as string;
            // A non-string value is shown through its ToString; a null value leaves the form's
            // expression null.
            if (oldCondition == null && value != null)
            {
                oldCondition = value.ToString();
            }
            TaskCore taskCore = context.Instance as TaskCore;
            EditExpressionForm expressionForm =
                new EditExpressionForm(taskCore.ParentSnippet, typeof(bool), context.PropertyDescriptor.DisplayName);
            expressionForm.Expression = oldCondition;
            System.Windows.Forms.DialogResult dialogResult = expressionForm.ShowDialog();

            object retVal = value;
            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                retVal = expressionForm.Expression;
            }
            return retVal;
        }
    }
}
