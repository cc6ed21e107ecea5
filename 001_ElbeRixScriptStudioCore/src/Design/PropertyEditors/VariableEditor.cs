/*
 * Fills the drop-down with the sorted names of the variables the edited task can write, so the
 * property receives a name picked from that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Design.PropertyEditors
{
    /// <summary>
    /// Picks the name of a variable that the edited task can write.
    /// </summary>
    public class VariableEditor : DropDownEditor
    {
        private ITaskCore _taskCore;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The task is kept in a field before the base call, because the base calls
            // AddListBoxItems, which takes no context, during that call.
            _taskCore = context.Instance as ITaskCore;
            return base.EditValue(context, provider, value);
        }

        public override List<string> AddListBoxItems()
        {
            List<string> names = new List<string>();
            foreach (Variable variable in _taskCore.GetVariables(VariableScopes.Writable))
            {
                names.Add(variable.Name);
            }
            names.Sort();
            return names;
        }
    }
}
