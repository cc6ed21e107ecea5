/*
 * Opens the modal expression form for an expression property of a task. The form gets the task's
 * parent snippet, the result type named by ExpressionEditorResultType (object when the attribute
 * is absent) and the property's display name. The edited text replaces the value only on OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
    /// <summary>
    /// Edits an expression property in the expression form, checked against the result type
    /// that the property's ExpressionEditorResultType names (object when it names none).
    /// </summary>
    public class ExpressionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Type resultType = typeof(object);
            ExpressionEditorResultTypeAttribute resultTypeAttribute = context.PropertyDescriptor.Attributes[typeof(ExpressionEditorResultTypeAttribute)] as ExpressionEditorResultTypeAttribute;
            if (resultTypeAttribute != null)
            {
                resultType = resultTypeAttribute.Type;
            }
            // The edited object must be a TaskCore, because its ParentSnippet is handed to the
            // form.
            TaskCore taskCore = context.Instance as TaskCore;
            EditExpressionForm expressionForm = new EditExpressionForm(taskCore.ParentSnippet, resultType, context.PropertyDescriptor.DisplayName);
            expressionForm.Expression = value as string;
            // Any result other than OK, such as Cancel, keeps the old value.
            return expressionForm.ShowDialog() == System.Windows.Forms.DialogResult.OK ? expressionForm.Expression : value;
        }
    }
}
