/*
 * Sets how WriteFileTask treats an existing file: refuse, overwrite it if writable, or clear
 * read-only first.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    public enum OverwriteType
    {
        DoNotOverwrite,
        OverwriteIfWritable,
        OverwriteEvenIfReadOnly
    }
}
