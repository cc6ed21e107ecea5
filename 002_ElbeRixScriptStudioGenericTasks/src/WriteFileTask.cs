/*
 * Writes a string to a text file in a chosen encoding, with Overwrite and Append deciding what
 * happens when the file already exists. Run refuses an existing file under DoNotOverwrite and
 * refuses a read-only one unless OverwriteEvenIfReadOnly is set. Otherwise it clears the read-only
 * flag for the write and restores the original attributes afterwards, whether the write succeeds
 * or fails. Each property setter records an undo step through TaskCore, so Initialize or
 * deserialization must supply TaskCore before any property is assigned. State round-trips through
 * ISerializable under a version tag.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    using System;
    using System.Text;
    using ElbeRix.ScriptStudio.Core.Tasks;
    using System.ComponentModel;
    using System.IO;
    using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using System.Security.Permissions;


    [Serializable]
    public class WriteFileTask : ITaskImplementation, ISerializable
    {
        /// <summary>
        /// Version tag written by GetObjectData. The deserializing constructor rejects any other
        /// value, so changing it makes existing saved tasks unreadable.
        /// </summary>
        private const string _version = "1";

        #region Private fields

        ITaskCore _taskCore;
        string _file;
        string _fileContents;
        EncodingType _encoding;
        bool _append;
        OverwriteType _overwrite;

        #endregion
        #region TaskFramework public properties

        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "Write File"; }
        }
        [Browsable(false)]
        public string TreePath
        {
            get { return "File and Registry"; }
        }

        [Category("Behavior")]
        [Description("The full path to the file that will be created/written.")]
        [Editor(typeof(SaveFileEditor), typeof(UITypeEditor))]
        public string File
        {
            get { return _file; }
            // The setter dereferences TaskCore, so assigning File before Initialize throws a
            // NullReferenceException.
            set
            {
                TaskCore.AddUndoPropertyChangedItem("File", this, _file, value);
                _file = value;
            }
        }

        [Category("Behavior")]
        [Description("The contents that will be written to the file.  Note that only text content is supported.")]
        [DisplayName("File Contents")]
        public string FileContents
        {
            get { return _fileContents; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("FileContents", this, _fileContents, value);
                _fileContents = value;
            }
        }

        /// <summary>
        /// Stored as the enum rather than an Encoding object; Run maps it to a System.Text.Encoding
        /// at write time.
        /// </summary>
        [DisplayName("Encoding")]
        [Category("Behavior")]
        [Description("The encoding to use when writing the file.")]
        public EncodingType EncodingType
        {
            get { return _encoding; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("EncodingType", this, _encoding, value);
                _encoding = value;
            }
        }

        /// <summary>
        /// Passed straight to the StreamWriter: true appends to an existing file or creates a
        /// missing one, and false truncates.
        /// </summary>
        [Category("Behavior")]
        [Description("When true, the contents will be appended to the file if the file already exists.  When false, the file will be overwritten (assuming the 'Overwrite' property allows this).")]
        public bool Append
        {
            get { return _append; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Append", this, _append, value);
                _append = value;
            }
        }

        /// <summary>
        /// Checked only when the file already exists; there, DoNotOverwrite blocks appending as
        /// well as replacing.
        /// </summary>
        [Description("When true, the file will be overwritten or appended to (based on the 'Append' property) if it already exists.  When false, the task will result in an error if the file already exists.")]
        [Category("Behavior")]
        public OverwriteType Overwrite
        {
            get { return _overwrite; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("Overwrite", this, _overwrite, value);
                _overwrite = value;
            }
        }

        #endregion
        #region Constructors

        public WriteFileTask()
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }

        #endregion
        #region Serialization
        protected WriteFileTask(SerializationInfo info, StreamingContext context)
        {
            // this constructor uses properties; call Common Constructor first
            CommonConstructor();

            // A missing entry makes GetString throw before the null check is reached. A present
            // but different tag falls to the else branch.
            string infoVersion = info.GetString("WriteFileTaskVersion");

            if (infoVersion != null && infoVersion == _version)
            {
                // TaskCore must be restored before the property assignments below, because every
                // setter calls TaskCore.AddUndoPropertyChangedItem.
                TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));

                File = info.GetString("File");
                FileContents = info.GetString("FileContents");
                // Enums are stored boxed, so they are read back with GetValue and a cast rather
                // than a typed getter.
                EncodingType = (EncodingType)info.GetValue("EncodingType", typeof(EncodingType));
                Append = info.GetBoolean("Append");
                Overwrite = (OverwriteType)info.GetValue("Overwrite", typeof(OverwriteType));
            }
            else
            {
                throw new SerializationException("Version not recognized");
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names must exactly match the ones read by the deserializing constructor.
            info.AddValue("WriteFileTaskVersion", _version);

            info.AddValue("TaskCore", TaskCore);
            info.AddValue("File", File);
            info.AddValue("FileContents", FileContents);
            info.AddValue("EncodingType", EncodingType);
            info.AddValue("Append", Append);
            info.AddValue("Overwrite", Overwrite);
        }
        #endregion
        #region ITaskImplementation Members
        public void Run()
        {
            // Null and empty paths are rejected up front; other unusable paths surface later from
            // the StreamWriter.
            if (String.IsNullOrEmpty(File))
                throw new InvalidOperationException("You must provide a value in the 'File' property for this task to function properly.");

            bool isExistingFile = System.IO.File.Exists(File);
            // Normal is the value kept for a new file, and the file's attributes are set to it
            // after writing one.
            FileAttributes originalFileAttributes = FileAttributes.Normal;
            FileAttributes newAttributes;

            if (isExistingFile)
            {
                // if file exists and we're not supposed to overwrite it, throw exception
                if (Overwrite == OverwriteType.DoNotOverwrite)
                    throw new InvalidOperationException(String.Format("The file '{0}' already exists and will not be overwritten.", File));

                // if file exists and its read-only, apply the 'overwrite' flag
                originalFileAttributes = System.IO.File.GetAttributes(File);
                // Example: attributes ReadOnly | Archive pass this test and newAttributes becomes
                // Archive. After the write, ReadOnly | Archive is restored.
                if ((originalFileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // OverwriteIfWritable reaches this point only for read-only files, so it
                    // always throws here; OverwriteEvenIfReadOnly falls through.
                    if (Overwrite != OverwriteType.OverwriteEvenIfReadOnly)
                        throw new InvalidOperationException(String.Format("The file '{0}' is read-only and will not be overwritten.", File));

                    // otherwise, try to overwrite (next block of code)

                    // remove read-only bit-flag (don't zero-out the other flags)
                    newAttributes = originalFileAttributes & ~FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(File, newAttributes);
                }
            }

            System.Text.Encoding encoding;
            // Every EncodingType member has a case. The default branch is hit only by an integer
            // cast to EncodingType outside the declared members.
            switch (this.EncodingType)
            {
                case EncodingType.Default:
                    encoding = System.Text.Encoding.Default;
                    break;
                case EncodingType.ASCII:
                    encoding = System.Text.Encoding.ASCII;
                    break;
                case EncodingType.BigEndianUnicode:
                    encoding = System.Text.Encoding.BigEndianUnicode;
                    break;
                case EncodingType.Unicode:
                    encoding = System.Text.Encoding.Unicode;
                    break;
                case EncodingType.UTF32:
                    encoding = System.Text.Encoding.UTF32;
                    break;
                case EncodingType.UTF7:
                    encoding = System.Text.Encoding.UTF7;
                    break;
                case EncodingType.UTF8:
                    encoding = System.Text.Encoding.UTF8;
                    break;
                default:
                    throw new NotImplementedException();
            }

            try
            {
                // With Append false an existing file is truncated, and with Append true the
                // contents go at its end. A new file is created either way.
                using (StreamWriter writer = new StreamWriter(File, Append, encoding))
                {
                    // A null FileContents writes nothing, so the file is still created or
                    // truncated.
                    writer.Write(FileContents);

                    // in case the file existed and was read-only, and the code above did a successful write, re-set the attributes;
                    // if this is a new file then nothing will happen here
                    System.IO.File.SetAttributes(File, originalFileAttributes);
                }
            }
            catch (Exception)
            {
                // a read-only file whose write failed gets its read-only flag back
                if ((originalFileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    System.IO.File.SetAttributes(File, originalFileAttributes);
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }

        public void Initialize(ITaskCore taskCore)
        {
            this.TaskCore = taskCore;
        }

        /// <summary>
        /// Nothing is kept between runs, so there is nothing to clear.
        /// </summary>
        public void Reset()
        {
        }

        #endregion
    }
}
