/*
 * Three browse modes: opening a file, saving a file, or browsing folders.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    public enum FileSystemBrowserType
    {
        OpenFile,
        SaveFile,
        BrowseFolders
    }
}
