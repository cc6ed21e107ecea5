/*
 * Returns a property's value by name. A multicast invocation returns only the last handler's
 * result.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate object PropertyGetterEventHandler(string propertyName);
}
