/*
 * Internal delegate for callbacks that receive a source string and a destination string.
 */
namespace ElbeRix.ScriptStudio.GenericTasks.IO
{
    internal delegate void FileOperationEventHandler(string source, string destination);
}
