/*
 * Applies one file operation (copy, move, delete, attribute change or listing) to each file in
 * SourceFolder that matches FileSearchPattern, and to each file in its subfolders when
 * IncludeSubDirectories is set. Each operation passes a per-file handler to IterateFiles.
 * IterateFiles gathers the matches for each pattern, works out the mirrored destination path when
 * one is needed, calls the handler with both paths, and then recurses into subfolders. The
 * settings are read at the time of each call, so they must be set before an operation runs.
 * Enumerating the object rescans the disk, and only the settings are serialized.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

namespace ElbeRix.ScriptStudio.GenericTasks.IO
{
    [Serializable]
    public class FileSystemUtility: ISerializable, IEnumerable<string>
    {
        private const string _version = "1";


        /// <summary>
        /// GetObjectData does not write this field, so a deserialized instance keeps the CopyFiles
        /// default from the field initializer.
        /// </summary>
        private FileSystemOperation _fileSystemOperation = FileSystemOperation.CopyFiles;


        internal FileSystemOperation FileSystemOperation
        {
            get { return _fileSystemOperation; }
            set { _fileSystemOperation = value; }
        }



        private string _sourceFolder;


        internal string SourceFolder
        {
            get { return _sourceFolder; }
            set { _sourceFolder = value; }
        }


        private string _destinationFolder;


        internal string DestinationFolder
        {
            get { return _destinationFolder; }
            set { _destinationFolder = value; }
        }


        private bool _overwriteDestination;

        internal bool OverwriteDestination
        {
            get { return _overwriteDestination; }
            set { _overwriteDestination = value; }
        }


        private bool _includeSubDirectories;


        internal bool IncludeSubDirectories
        {
            get { return _includeSubDirectories; }
            set { _includeSubDirectories = value; }
        }




        /// <summary>
        /// This can hold several patterns separated by ',' or ';'. For example, "*.txt;*.log" runs
        /// two searches in each folder.
        /// </summary>
        private string _fileSearchPattern = "*.*";


        internal string FileSearchPattern
        {
            get { return _fileSearchPattern; }
            set { _fileSearchPattern = value; }
        }


        private List<string> _matchedFiles;


        /// <summary>
        /// Gives PopulateMatchedFiles access to the list that MatchedFiles is currently filling.
        /// </summary>
        private List<string> MatchedFilesForEdit
        {
            get { return _matchedFiles; }
        }


        /// <summary>
        /// Rebuilt on every read: a new list is assigned to _matchedFiles and filled through
        /// IterateFiles. Each access therefore rescans the disk, and lists returned earlier are not
        /// changed.
        /// </summary>
        internal List<string> MatchedFiles
        {
            get 
            {
                _matchedFiles = new List<string>();
                IterateFiles(SourceFolder, false, PopulateMatchedFiles);
                return _matchedFiles; 
            }
        }


        /// <summary>
        /// Passed whole to File.SetAttributes, so it replaces each matched file's attribute set
        /// rather than adding to it.
        /// </summary>
        private FileAttributes _fileAttributes = FileAttributes.Normal;


        internal FileAttributes FileAttributes
        {
            get { return _fileAttributes; }
            set { _fileAttributes = value; }
        }


        

        


        /// <summary>
        /// DestinationFolder stays null, OverwriteDestination stays false and FileAttributes stays
        /// Normal with this constructor.
        /// </summary>
        internal FileSystemUtility(string sourceFolder, string fileSearchPattern, bool includeSubDirectories)
        {
            SourceFolder = sourceFolder;
            FileSearchPattern = fileSearchPattern;
            IncludeSubDirectories = includeSubDirectories;
        }


        internal FileSystemUtility(string sourceFolder, string destinationFolder, string fileSearchPattern, bool overwriteDestination, bool includeSubDirectories, FileAttributes fileAttributes)
        {
            SourceFolder = sourceFolder;
            DestinationFolder = destinationFolder;
            FileSearchPattern = fileSearchPattern;
            OverwriteDestination = overwriteDestination;
            IncludeSubDirectories = includeSubDirectories;
            FileAttributes = fileAttributes;
        }


        internal void CreateFolder()
        {
            // Creates SourceFolder and any missing parent folders; the other settings are ignored.
            Directory.CreateDirectory(SourceFolder);
        }


        internal void CopyFolder()
        {
            // The last path segment names the new folder, e.g. "C:\Data\Logs" gives "Logs". A
            // SourceFolder that ends in a separator gives "", and Path.Combine then returns
            // DestinationFolder itself.
            string folderName = SourceFolder.Substring(SourceFolder.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            string newDestination = Path.Combine(DestinationFolder, folderName);
            Directory.CreateDirectory(newDestination);
            // newDestination is passed in as the relativePath argument. When it is rooted,
            // Path.Combine(DestinationFolder, relativePath) returns it unchanged. So with
            // DestinationFolder "D:\Out", files land in "D:\Out\Logs", and a subfolder "Sub" maps
            // to "D:\Out\Logs\Sub".
            IterateFiles(SourceFolder, newDestination, true, CopyFilesHandler);
        }


        /// <summary>
        /// Only files that match the pattern are copied, and only those are deleted from the
        /// source; the source folder goes too once no file is left in it.
        /// </summary>
        internal void MoveFolder()
        {
            // The copy runs first, so a copy that throws stops the move before anything in the
            // source is deleted.
            CopyFolder();
            DeleteFolderContent();
            // Matches are deleted with the same pattern and IncludeSubDirectories setting.
            // Unmatched files, or files in subfolders when IncludeSubDirectories is false,
            // therefore keep the source folder in place.
            if (Directory.GetFiles(SourceFolder, "*", SearchOption.AllDirectories).Length == 0)
            {
                Directory.Delete(SourceFolder, true);
            }
        }


        internal void DeleteFolder()
        {
            DeleteFolderContent();
            // The recursive delete also removes unmatched files and all subfolders, so the folder
            // is gone whatever the pattern matched.
            Directory.Delete(SourceFolder, true);
        }


        internal void DeleteFolderContent()
        {
            IterateFiles(SourceFolder, false, DeleteFilesHandler);
        }


        internal void CopyFiles()
        {
            // Files go to DestinationFolder under the same relative subfolder. DestinationFolder
            // itself is not created here; only the subfolders beneath it are.
            IterateFiles(SourceFolder, true, CopyFilesHandler);
        }


        internal void MoveFiles()
        {
            IterateFiles(SourceFolder, true, MoveFilesHandler);
        }


        internal void DeleteFiles()
        {
            IterateFiles(SourceFolder, false, DeleteFilesHandler);
        }


        internal void SetFileAttributes()
        {
            IterateFiles(SourceFolder, false, SetFileAttributesHandler);
        }


        /// <summary>
        /// Starts a walk at the top folder with an empty relative path.
        /// </summary>
        private void IterateFiles(string source, bool destinationRequired, FileOperationEventHandler eventHandler)
        {
            IterateFiles(source, "", destinationRequired, eventHandler);
        }


        /// <summary>
        /// Walks one folder and then, when IncludeSubDirectories is set, each subfolder below it,
        /// depth first. relativePath tracks the path below the starting folder so that destinations
        /// mirror the source tree.
        /// </summary>
        private void IterateFiles(string source, string relativePath, bool destinationRequired, FileOperationEventHandler eventHandler)
        {
            
            List<string> files = new List<string>();

            string fileSearchPatterns = FileSearchPattern;
            // Each pattern runs its own search. A file matched by two patterns, as with
            // "*.txt;*.*", appears twice in the list and reaches the handler twice.
            string[] searchPatterns = fileSearchPatterns.Split(new char[] {',' , ';'});
            foreach (string fileSearchPattern in searchPatterns)
            {
                string[] myFiles = Directory.GetFiles(source, fileSearchPattern);
                files.AddRange(myFiles);
            }


            foreach (string sourceFile in files)
            {
                string fileName = Path.GetFileName(sourceFile);

                string destinationFile = null;

                // destinationFile stays null for walks that only touch the source, such as
                // deleting, setting attributes and listing.
                if (destinationRequired)
                {
                    string destinationFileFolder = Path.Combine(DestinationFolder, relativePath);
                    destinationFile = Path.Combine(destinationFileFolder, fileName);
                    // Only subfolders are created on demand; at the top level, DestinationFolder
                    // is used as it is.
                    if (!string.IsNullOrEmpty(relativePath))
                    {
                        if (!Directory.Exists(destinationFileFolder))
                        {
                            Directory.CreateDirectory(destinationFileFolder);
                        }
                    }
                }

                eventHandler(sourceFile, destinationFile);

            }


            if (IncludeSubDirectories)
            {
                string[] directories = Directory.GetDirectories(source);
               
                foreach (string directory in directories)
                {
                    // Takes the folder's own name from the full path returned by GetDirectories,
                    // e.g. "C:\Data\Sub" gives "Sub", and appends it to relativePath for the
                    // recursive call.
                    string directoryName = directory.Substring(directory.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                    string newRelativePath = Path.Combine(relativePath, directoryName);

                    IterateFiles(directory, newRelativePath, destinationRequired, eventHandler);
                }
            }
        }



        private void CopyFilesHandler(string source, string destination)
        {
            File.Copy(source, destination, OverwriteDestination);
        }


        private void MoveFilesHandler(string source, string destination)
        {
            // If the copy throws, for example because the destination exists and
            // OverwriteDestination is false, the source file stays in place, since the delete
            // comes after it.
            File.Copy(source, destination, OverwriteDestination);
            File.Delete(source);
        }


        private void DeleteFilesHandler(string source, string destination)
        {
            File.Delete(source);
        }


        private void SetFileAttributesHandler(string source, string destination)
        {
            File.SetAttributes(source, FileAttributes);
        }



        private void PopulateMatchedFiles(string source, string destination)
        {
            // Appends each matched source path; destination is always null on this walk.
            MatchedFilesForEdit.Add(source);
        }




        #region ISerializable Members


        protected FileSystemUtility(SerializationInfo info, StreamingContext context)
        {
            // This local shadows the constant. It holds the version read from the stream, and any
            // value other than "1" throws SerializationException.
            string _version = info.GetString("FileSystemUtilityVersion");
            switch(_version)
            {
                case "1":
                    SourceFolder = info.GetString("SourceFolder");
                    DestinationFolder = info.GetString("DestinationFolder");
                    OverwriteDestination = info.GetBoolean("OverwriteDestination");
                    IncludeSubDirectories = info.GetBoolean("IncludeSubDirectories");
                    FileSearchPattern = info.GetString("FileSearchPattern");
                    FileAttributes = (FileAttributes)info.GetValue("FileAttributes", typeof(FileAttributes));
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }


        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version key lets the serialization constructor reject data written in another
            // layout.
            info.AddValue("FileSystemUtilityVersion", _version);
            info.AddValue("SourceFolder", SourceFolder);
            info.AddValue("DestinationFolder", DestinationFolder);
            info.AddValue("OverwriteDestination", OverwriteDestination);
            info.AddValue("IncludeSubDirectories", IncludeSubDirectories);
            info.AddValue("FileSearchPattern", FileSearchPattern);
            info.AddValue("FileAttributes", FileAttributes);
        }

        #endregion


        public static explicit operator List<string>(FileSystemUtility utility)
        {
            // Same as reading MatchedFiles: each cast rescans the disk and returns a new list.
            return utility.MatchedFiles;
        }


        public override string ToString()
        {
            // Fixed text, independent of the settings and of the matched files.
            return "File Collection";
        }


        #region IEnumerable<string> Members

        public IEnumerator<string> GetEnumerator()
        {
            // Enumerates a scan taken when the enumerator is requested; changes on disk during
            // enumeration are not reflected.
            return MatchedFiles.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return MatchedFiles.GetEnumerator();
        }

        #endregion
    }



}
