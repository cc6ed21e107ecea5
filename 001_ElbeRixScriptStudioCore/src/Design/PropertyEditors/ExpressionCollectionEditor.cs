/*
 * Shows a modal dialog for editing a task's expression collection, and restores a copy of the
 * collection taken before the dialog opened unless the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Expressions;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Serialization;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
	internal class ExpressionCollectionEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		public override object
			  EditValue(ITypeDescriptorContext context,
					  IServiceProvider provider, object value)
		{
			// Editing only happens when the property grid's instance is a TaskCore; for any other
			// instance the incoming value is returned unchanged.
			var task = context.Instance as TaskCore;
			if (task != null)
			{
				var expressionCollection = task.ExpressionsForEdit;
				// The copy is taken before the form opens because the form edits the task's
				// collection in place, so cancelling must swap the copy back.
				ExpressionCollection clone = ProgramSerialization.Clone(expressionCollection);
				var form = new EditExpressionCollectionForm(task);

				DialogResult result = form.ShowDialog();
				// Any result other than OK, including closing the window, counts as cancel, and
				// both the returned value and the task get the snapshot.
				if (result != DialogResult.OK)
				{
					value = clone;
					task.ExpressionsForEdit = clone;
				}
			}
			return value;
		}
	}
}
