/*
 * Builds a file list for a script variable from a stored search setup (folder, match pattern,
 * subfolder flag) that the designer edits through the collection editor. At run time the stored
 * setup is copied. Each non-null override property then replaces the matching setting on the copy,
 * and the copy's MatchedFiles is written to the variable named by VariableName. Initialize or the
 * serialization constructor must supply TaskCore before VariableName is assigned, because its
 * setter records an undo entry through TaskCore. The three overrides are not serialized, and Reset
 * sets them back to null.
 */
using System;
using System.ComponentModel;
using System.Text;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors;
using SD = System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.GenericTasks.IO;
using Cd = ElbeRix.ScriptStudio.Core.Design;

namespace ElbeRix.ScriptStudio.GenericTasks {
	/// <summary>
	/// Creates a collection of files based on file search parameters.
	/// </summary>
	[Serializable]
	public class CreateFileCollectionTask : ITaskImplementation, ISerializable, ICollectionVariableEditorSubject {

		/// <summary>
		/// Written with the data under CreateFileCollectionTaskVersion; the serialization
		/// constructor accepts only this value and throws SerializationException for any other.
		/// </summary>
		const string _version = "1";

		#region Tasks conventional members

		ITaskCore _taskCore;

		internal ITaskCore TaskCore {
			get { return _taskCore; }
			set { _taskCore = value; }
		}

		[Browsable(false)]
		public string TaskTypeName {
			get { return "Create File Collection"; }
		}

		[Browsable(false)]
		public string TreePath {
			get { return "File and Registry"; }
		}

		#endregion
		/// <summary>
		/// Default search is an empty folder, every file and subfolders included. The whole object
		/// is replaced when the collection editor assigns CollectionObject.
		/// </summary>
		FileSystemUtility _fileSystemUtility = new FileSystemUtility("", "*.*", true);
		[Browsable(false)]
		FileSystemUtility FileSystemUtility {
			get { return _fileSystemUtility; }
			set { _fileSystemUtility = value; }
		}

		[Browsable(false)]
		public CollectionType CollectionType {
			get { return CollectionType.Files; }
		}

		/// <summary>
		/// Null means the stored setup's folder is used. FileMatchPattern and IncludeSubFolders
		/// follow the same rule, and none of the three is saved by GetObjectData.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Source Folder")]
		[ExpressionOverrideAllowed(true)]
		public string SourceFolder {
			get { return _sourceFolder; }
			set { _sourceFolder = value; }
		}
		string _sourceFolder;

		[Browsable(false)]
		[DisplayName("File Match Pattern")]
		[ExpressionOverrideAllowed(true)]
		public string FileMatchPattern {
			get { return _fileMatchPattern; }
			set { _fileMatchPattern = value; }
		}
		string _fileMatchPattern;

		[DisplayName("Include Subfolders")]
		[ExpressionOverrideAllowed(true)]
		public bool? IncludeSubFolders {
			get { return _includeSubFolders; }
			set { _includeSubFolders = value; }
		}
		bool? _includeSubFolders;

		#region ICollectionVariableEditorSubject Implementation

		[Editor(typeof(CollectionVariableEditor), typeof(SD.UITypeEditor))]
		[DisplayName("File Collection")]
		[Description("A search filter to find the list of files that will be added to the collection.")]
		[Category("Behavior")]
		public object CollectionObject {
			get { return FileSystemUtility; }
			set { FileSystemUtility = (FileSystemUtility)value; }
		}

		#endregion

		string _variableName;
		[Description("The name of the variable that will contain the resulting collection after this task completes.")]
		[DisplayName("Variable Name")]
		[Editor(typeof(Cd.PropertyEditors.VariableEditor), typeof(SD.UITypeEditor))]
		[Category("Behavior")]
		public string VariableName {
			get { return _variableName; }
			set {
				TaskCore.AddUndoPropertyChangedItem("VariableName", this, _variableName, value);
				_variableName = value;
			}
		}


		public CreateFileCollectionTask() {
			CommonConstructor();
		}

		void CommonConstructor() {
		}

		/// <summary>
		/// TaskCore is restored before VariableName because the VariableName setter calls
		/// TaskCore.AddUndoPropertyChangedItem.
		/// </summary>
		protected CreateFileCollectionTask(SerializationInfo info, StreamingContext context) {
			CommonConstructor();

			string version = info.GetString("CreateFileCollectionTaskVersion");
			switch (version) {
				case "1":
					TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
					FileSystemUtility = (FileSystemUtility)info.GetValue("FileSystemUtility", typeof(FileSystemUtility));
					// Reads the same key GetObjectData writes, so the two names must change
					// together.
					VariableName = info.GetString("LoopVariableName");
					break;
				default:
					throw new SerializationException("Version not recognized");
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
			info.AddValue("CreateFileCollectionTaskVersion", _version);
			info.AddValue("TaskCore", _taskCore);
			info.AddValue("FileSystemUtility", _fileSystemUtility);
			info.AddValue("LoopVariableName", _variableName);
		}

		public void Run() {
			if (String.IsNullOrEmpty(VariableName))
				throw new InvalidOperationException("You must supply a variable in the 'Variable Name' property so the Variable Collection task can assign that variable a value when it runs.");

			//copy original utility...
			FileSystemUtility fileSystemUtilityCopy = new FileSystemUtility(FileSystemUtility.SourceFolder, FileSystemUtility.FileSearchPattern, FileSystemUtility.IncludeSubDirectories);

			//set overrides...
			if (SourceFolder != null)
				fileSystemUtilityCopy.SourceFolder = SourceFolder;
			// Overrides land on the copy, so the designer's stored setup keeps its values for
			// later runs. Example: stored pattern *.txt with FileMatchPattern *.log searches the
			// stored folder for *.log and keeps the stored subfolder flag.
			if (FileMatchPattern != null)
				fileSystemUtilityCopy.FileSearchPattern = FileMatchPattern;
			// Nullable so that null means no override; an explicit false still replaces a stored
			// true.
			if (IncludeSubFolders != null)
				fileSystemUtilityCopy.IncludeSubDirectories = IncludeSubFolders.Value;

			// The variable receives whatever MatchedFiles returns for the adjusted copy at this
			// moment.
			TaskCore.SetVariable(VariableName, fileSystemUtilityCopy.MatchedFiles);
		}

		public void Initialize(ITaskCore taskCore) {
			TaskCore = taskCore;
		}

		/// <summary>
		/// These setters record no undo entries. After this the next run falls back to the stored
		/// setup unless the overrides are set again.
		/// </summary>
		public void Reset() {
			SourceFolder = null;
			FileMatchPattern = null;
			IncludeSubFolders = null;
		}
	}
}
