/*
 * Internal list of file and folder operations: copying, moving and deleting files or folders,
 * creating a folder, clearing a folder's content and setting file attributes.
 */
namespace ElbeRix.ScriptStudio.GenericTasks.IO
{
    using System.ComponentModel;


    internal enum FileSystemOperation
    {
        /// <summary>
        /// This is the only member without a Description attribute.
        /// </summary>
        None,
        [Description("Copy Files")]
        CopyFiles,
        [Description("Move Files")]
        MoveFiles,
        [Description("Delete Files")]
        DeleteFiles,
        [Description("Create Folder")]
        CreateFolder,
        [Description("Copy Folder")]
        CopyFolder,
        [Description("Move Folder")]
        MoveFolder,
        [Description("Delete Folder")]
        DeleteFolder,
        [Description("Delete Folder Content")]
        DeleteFolderContent,
        [Description("Set File Attributes")]
        SetFileAttributes
    }
}
