/*
 * Internal callback signature that passes only a VariableCollection, with no sender argument.
 */
using ElbeRix.ScriptStudio.Core.Expressions;

namespace ElbeRix.ScriptStudio.Core.Design
{
    internal delegate void SetDataSourceEventHandler(VariableCollection variables);
}
