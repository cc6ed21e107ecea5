/*
 * Dialog helpers for adding or editing a variable in a program snippet. Each helper shows
 * EditVariableForm modally and, on OK, passes the form's Variable to the snippet. A duplicate name
 * is shown to the user in a message box rather than thrown, and the bool result tells the caller
 * whether anything was stored.
 */
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Exceptions;
using ElbeRix.ScriptStudio.Core.Expressions;
using System;


namespace ElbeRix.ScriptStudio.Core.Expressions
{
	internal static class VariableUtility
	{
		internal static bool AddVariable(IProgramSnippet snippet)
		{
			return AddVariable(snippet, null, null);
		}

		internal static bool AddVariable(IProgramSnippet snippet, string variableName, string dataType )
		{
			bool result = false;
			bool createdVariableName = false;
			// With no name given, "temp" is used and the form is told the name was generated.
			if (String.IsNullOrEmpty(variableName))
			{
				variableName = "temp";
				createdVariableName = true;
			}
			if (String.IsNullOrEmpty(dataType))
			{
				dataType = "String";
			}
			// A new variable always starts in Local scope with a null default; the user changes
			// these in the form.
			Variable variable = new Variable(variableName, dataType, VariableScope.Local, null);
			EditVariableForm form = new EditVariableForm(variable, createdVariableName);
			DialogResult dialogResult = form.ShowDialog();
			form.Dispose();
			if (dialogResult == DialogResult.OK)
			{
				try
				{
					// The cast assumes the concrete ProgramSnippet type; any other IProgramSnippet
					// throws InvalidCastException, which is not caught here.
					ProgramSnippet ev = (ProgramSnippet)snippet;
					ev.AddVariable(form.Variable);
					result = true;
				}
				catch (DuplicateVariableException)
				{
					MessageBox.Show("A variable with this name already exists in the current scope.  The variable was not saved.", "Edit Variable", MessageBoxButtons.OK, MessageBoxIcon.Error); 
				}							
			}
			return result;
		}

		internal static bool EditVariable(IProgramSnippet snippet, Variable variable)
		{
			bool result = false;

            EditVariableForm form = new EditVariableForm(variable, false);
			DialogResult dialogResult = form.ShowDialog();
			form.Dispose();
			if (dialogResult == DialogResult.OK)
			{
				try
				{
					ProgramSnippet ps = (ProgramSnippet)snippet;
					// The original variable is passed along with the edited one so that the
					// snippet can find the entry to replace.
					ps.ReplaceVariable(variable, form.Variable);
					result = true;
				}
				catch (DuplicateVariableException)
				{
					MessageBox.Show("A variable with this name already exists in the current scope.  The variable was not saved.", "Edit Variable", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			return result;
		}
	}
}
