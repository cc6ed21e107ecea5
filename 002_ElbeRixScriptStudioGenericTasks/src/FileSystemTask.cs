/*
 * Wraps one configurable file or folder operation as a serializable script task. Every public
 * setter records the change in the task core's undo list, so Initialize, or the deserialization
 * constructor, must supply the core before any property is assigned. At run time the settings are
 * checked, passed together to a FileSystemUtility, and the chosen operation is sent to the
 * matching utility method. GetObjectData and the deserialization constructor share a versioned set
 * of named values that must stay in step.
 */
using System;
using System.Text;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core;
using System.Runtime.Serialization;
using System.IO;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using System.Drawing.Design;
using ElbeRix.ScriptStudio.GenericTasks.IO;

namespace ElbeRix.ScriptStudio.GenericTasks
{
	/// <summary>
	/// Implements the task contract and custom serialization: with [Serializable] and
	/// ISerializable, the runtime calls GetObjectData when saving and the protected
	/// (SerializationInfo, StreamingContext) constructor when loading.
	/// </summary>
	[Serializable]
	class FileSystemTask : ITaskImplementation, ISerializable
	{
	    #region Private Variables

        /// <summary>
        /// Written under "FileSystemTaskVersion" and compared on load. Any other stored value makes
        /// the deserialization constructor throw, so a change to the saved layout needs a new value
        /// and a new case there.
        /// </summary>
        private const String _version = "1";
        /// <summary>
        /// Set by Initialize or on load. Every public setter calls into it, so it must be non-null
        /// before any property is assigned.
        /// </summary>
        private ITaskCore _taskCore;
	    /// <summary>
	    /// Not initialised here; ValidateInputProperties rejects None, so a task cannot run until
	    /// an operation other than None is chosen.
	    /// </summary>
	    private FileSystemOperation _operation;
	    private String _sourceFolder;
	    private String _destinationFolder;
	    /// <summary>
	    /// Default matches every file name. Run passes it through unchanged, and validation
	    /// requires it to be non-empty only for CopyFiles and MoveFiles.
	    /// </summary>
	    private String _fileSearchPattern = "*.*";
	    private Boolean _overwriteDestination = false;
	    private Boolean _includeSubDirectories = false;
	    /// <summary>
	    /// Matches the DefaultValue attribute on the property, so the property grid treats Normal
	    /// as the unchanged value.
	    /// </summary>
	    private FileAttributes _fileAttributes = FileAttributes.Normal;

        #endregion
        #region Public Properties

        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [Browsable(false)]
        public String TaskTypeName
        {
            get { return "File System"; }
        }

        [Browsable(false)]
        public String TreePath
        {
            get { return "File and Registry"; }
        }

        /// <summary>
        /// RefreshProperties.All makes the property grid re-read every property after this one
        /// changes.
        /// </summary>
        [Description(
            "The file operation that this task will perform.  This property must be set to something other than the default value of 'None'.")]
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof (EnumEditor), typeof (UITypeEditor))]
        public FileSystemOperation Operation
        {
            get { return _operation; }
            set
            {
                // The old value is passed before the field is overwritten, so the undo entry can
                // restore it. The same pattern repeats in every setter of this class.
                TaskCore.AddUndoPropertyChangedItem("Operation", this, _operation, value);
                _operation = value;
            }
        }

        [Category("Behavior")]
        [DisplayName("Source Folder")]
        [Editor(typeof (FolderEditor), typeof (UITypeEditor))]
        [Description("The folder in which the search operation will begin.")]
        public String SourceFolder
        {
            get { return _sourceFolder; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("SourceFolder", this, _sourceFolder, value);
                _sourceFolder = value;
            }
        }

        [Editor(typeof (FolderEditor), typeof (UITypeEditor))]
        [DisplayName("Destination Folder")]
        [Category("Behavior")]
        [Description(
            "The folder to which files will be moved or copied.  This property is ignored for operations that do not require a destination folder (such as the SetFileAttributes operation."
            )]
        public String DestinationFolder
        {
            get { return _destinationFolder; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("DestinationFolder", this, _destinationFolder, value);
                _destinationFolder = value;
            }
        }

        [Category("Behavior")]
        [Description(
            "True if files or folders at the destination should be overwritten when the pre-exist.  False if an error should be thrown when conflicting files pre-exist in the destination folder."
            )]
        [DisplayName("Overwrite Destination")]
        public Boolean OverwriteDestination
        {
            get { return _overwriteDestination; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("OverwriteDestination", this, _overwriteDestination, value);
                _overwriteDestination = value;
            }
        }

        [Description(
            "True to have the search look in sub-directories of the source folder.  False to look in the source folder only, ignoring sub-directories."
            )]
        [Category("Behavior")]
        [DisplayName("Include Sub-Directories")]
        public Boolean IncludeSubDirectories
        {
            get { return _includeSubDirectories; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("IncludeSubDirectories", this, _includeSubDirectories, value);
                _includeSubDirectories = value;
            }
        }

        [Description(
            "The pattern that will be used to match filenames.  You can type a full filename here, or you can used the ? and * wildcards to match multiple files."
            )]
        [Category("Behavior")]
        [DisplayName("File Search Pattern")]
        public String FileSearchPattern
        {
            get { return _fileSearchPattern; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("FileSearchPattern", this, _fileSearchPattern, value);
                _fileSearchPattern = value;
            }
        }

        [Description(
            "The attributes that will be written to files when the SetFileAttributes operation is selected.  Note that this property is ignored for all other file operations."
            )]
        [DefaultValue(FileAttributes.Normal)]
        [Category("Behavior")]
        [DisplayName("File Attributes")]
        [Editor(typeof (EnumEditor), typeof (UITypeEditor))]
        public FileAttributes FileAttributes
        {
            get { return _fileAttributes; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("FileAttributes", this, _fileAttributes, value);
                _fileAttributes = value;
            }
        }

        #endregion
        #region Constructors

        public FileSystemTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {
        }

        /// <summary>
        /// Restores a saved task. TaskCore is read first because the setters used for the remaining
        /// values call TaskCore.AddUndoPropertyChangedItem; if it were read later, it would still
        /// be null for those setters. Because setters are used rather than fields, each restored
        /// value also passes through undo recording.
        /// </summary>
        protected FileSystemTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();

            String version = info.GetString("FileSystemTaskVersion");

			switch (version)
			{
				case "1" :
                    TaskCore = (ITaskCore)
                        info.GetValue("TaskCore", typeof(ITaskCore));
                    Operation = (FileSystemOperation)
                        info.GetValue("Operation", typeof(FileSystemOperation));
                    SourceFolder = info.GetString("SourceFolder");
                    DestinationFolder = info.GetString("DestinationFolder");
                    OverwriteDestination = info.GetBoolean("OverwriteDestination");
                    IncludeSubDirectories = info.GetBoolean("IncludeSubDirectories");
                    FileSearchPattern = info.GetString("FileSearchPattern");
                    FileAttributes = (FileAttributes)
                        info.GetValue("FileAttributes", typeof(FileAttributes));
                    break;
				default:
					throw new SerializationException("Version not recognized");
			}
        }

        /// <summary>
        /// Demands the serialization-formatter permission from callers before the field values are
        /// handed out.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Keys must match the strings read in the constructor exactly. Values are looked up by
            // name, so the order of the AddValue calls does not matter.
            info.AddValue("FileSystemTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("Operation", Operation);
            info.AddValue("SourceFolder", SourceFolder);
            info.AddValue("DestinationFolder", DestinationFolder);
            info.AddValue("OverwriteDestination", OverwriteDestination);
            info.AddValue("IncludeSubDirectories", IncludeSubDirectories);
            info.AddValue("FileSearchPattern", FileSearchPattern);
            info.AddValue("FileAttributes", FileAttributes);
        }

        #endregion
        #region ITaskImplementation Members

		/// <summary>
		/// Validation runs before the utility is built, so an invalid configuration throws
		/// InvalidOperationException without touching the file system. All settings are passed
		/// whatever the operation; which ones are used depends on the utility method that gets
		/// called.
		/// </summary>
		public void Run()
		{
		    ValidateInputProperties();

		    FileSystemUtility util = new FileSystemUtility(
		        SourceFolder,
		        DestinationFolder,
		        FileSearchPattern,
		        OverwriteDestination,
		        IncludeSubDirectories,
                FileAttributes);

            // None has already been rejected by validation, so the default branch only catches
            // enum values that have no case here.
            switch (Operation)
            {
                case FileSystemOperation.CopyFiles:
                    util.CopyFiles();
                    break;
                case FileSystemOperation.MoveFiles:
                    util.MoveFiles();
                    break;
                case FileSystemOperation.DeleteFiles:
                    util.DeleteFiles();
                    break;
                case FileSystemOperation.SetFileAttributes:
                    util.SetFileAttributes();
                    break;
                case FileSystemOperation.CreateFolder:
                    util.CreateFolder();
                    break;
                case FileSystemOperation.CopyFolder:
                    util.CopyFolder();
                    break;
                case FileSystemOperation.MoveFolder:
                    util.MoveFolder();
                    break;
                case FileSystemOperation.DeleteFolder:
                    util.DeleteFolder();
                    break;
                case FileSystemOperation.DeleteFolderContent:
                    util.DeleteFolderContent();
                    break;
                default:
                    throw new NotImplementedException();
            }
		}

        /// <summary>
        /// Must run before any property of a newly constructed task is set, because the setters go
        /// through TaskCore.
        /// </summary>
        public void Initialize(ITaskCore taskCore)
        {
            TaskCore = taskCore;
        }

        /// <summary>
        /// The task holds no run results, so there is nothing to clear.
        /// </summary>
        public void Reset()
        { }

        /// <summary>
        /// Checks run in this order: an operation is chosen, a source folder is given, a
        /// destination exists for the four copy and move operations, and a search pattern exists
        /// for CopyFiles and MoveFiles. The first failing check throws. Example: DeleteFolder with
        /// only SourceFolder set passes, while CopyFiles with an empty FileSearchPattern fails at
        /// the last check.
        /// </summary>
        private void ValidateInputProperties()
        {
            if (Operation == FileSystemOperation.None)
                throw new InvalidOperationException(
                    "You must select a valid 'Operation' for this task to function properly.");

            // Applies to every operation, including CreateFolder and SetFileAttributes.
            if (String.IsNullOrEmpty(SourceFolder))
                throw new InvalidOperationException(
                    "You must supply a value in the 'Source' property for this task to function properly.");

            if (((Operation == FileSystemOperation.CopyFiles) ||
                (Operation == FileSystemOperation.MoveFiles) ||
                (Operation == FileSystemOperation.CopyFolder) ||
                (Operation == FileSystemOperation.MoveFolder)))
            {
                if (String.IsNullOrEmpty(DestinationFolder))
                    throw new InvalidOperationException(
                        "You must supply a value in the 'Destination' property for this task to properly perform the chosen 'Operation'.");
            }

            if (((Operation == FileSystemOperation.CopyFiles) ||
                (Operation == FileSystemOperation.MoveFiles)))
            {
                if (String.IsNullOrEmpty(FileSearchPattern))
                    throw new InvalidOperationException(
                        "You must supply a value in the 'FileSearchPattern' property for this task to properly perform the chosen 'Operation'.");
            }
        }
	
        #endregion
    }
}
