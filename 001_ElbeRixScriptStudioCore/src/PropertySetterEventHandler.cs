/*
 * Callback taking a property name and a new value, with no sender and no return value.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate void PropertySetterEventHandler(string propertyName, object value);
}
