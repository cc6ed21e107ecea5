/*
 * Registry actions: adding or deleting keys, querying, setting or deleting values, enumerating
 * keys or values, and existence checks.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    public enum RegistryOperation
    {
        AddKey,
        DeleteKey,
        QueryValue,
        SetValue,
        DeleteValue,
        EnumerateKeys,
        EnumerateValues,
        KeyExists,
        ValueExists
    }
}
