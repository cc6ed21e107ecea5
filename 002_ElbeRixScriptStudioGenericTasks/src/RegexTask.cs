using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing.Design;
using ElbeRix.ScriptStudio.Core.Design.PropertyEditors;
using System.Text.RegularExpressions;

namespace ElbeRix.ScriptStudio.GenericTasks
{
    /// <summary>
    /// Matches or replaces text with a regular expression and stores the result in a variable. An
    /// empty replace pattern selects match mode, and any other value selects replace mode.
    /// </summary>
    [Serializable]
    public class RegexTask : ITaskImplementation, ISerializable
    {

        #region Regex Replace Method

        #region RegexMatchPattern

        /// <summary>
        /// By default matching ignores case and is culture-invariant.
        /// </summary>
        private RegexOptions _regexOptions = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        /// <summary>
        /// Gets or sets the options applied to the regular expression.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Regex Options")]
        [Editor(typeof(EnumEditor), typeof(UITypeEditor))]
        [Description("The options that will be applied to the Regex object for the match.  See MSDN Regex documentation for details on these options.")]
        public RegexOptions RegexOptions
        {
            get { return _regexOptions; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("RegexOptions", this, _regexOptions, value);
                _regexOptions = value;
            }
        }

        private string _regexMatchPattern = "";
        /// <summary>
        /// Gets or sets the preferred regular expression for the case where we're searching within the SourceText for a match.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Regex Match Pattern")]
        [Description("The Regex expression that will be used for the match.  See MSDN Regex documentation for details on Regex match expressions.")]
        public string RegexMatchPattern
        {
            get { return _regexMatchPattern; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("RegexMatchPattern", this, _regexMatchPattern, value);
                _regexMatchPattern = value;
            }
        }

        #endregion

        #region RegexReplacePattern

        private string _regexReplacePattern = "";

        /// <summary>
        /// Gets or sets the preferred regular expression for the case where we're replacing text within the SourceText.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Regex Replace Pattern")]
        [Description("The Regex expression that will be used for the replacement.  This property is optional and if left blank, no replacement will occur.  See MSDN Regex documentation for details on Regex replacement expressions.")]
        public string RegexReplacePattern
        {
            get { return _regexReplacePattern; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("RegexReplacePattern", this, _regexReplacePattern, value);
                _regexReplacePattern = value;
            }
        }

        #endregion

        #region SourceText

        private string _sourceText;
        /// <summary>
        /// Gets or sets the source text that will be searched by the Regex object that is instanced from RegexPattern.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Source Text")]
        [Description("The source text that will be searched by the Regex object.")]
        public string SourceText
        {
            get { return _sourceText; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("SourceText", this, _sourceText, value);
                _sourceText = value;
            }
        }
        #endregion

        #region ResultVariable
        private string _resultVariable;
        /// <summary>
        /// Gets or sets the variable where the regex matching results will be saved.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Result Variable")]
        [Editor(typeof(VariableEditor), typeof(UITypeEditor))]
        [Description("The name of a variable that will contain the resulting matched or replaced text after the task has completed.")]
        public string ResultVariable
        {
            get { return _resultVariable; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("ResultVariable", this, _resultVariable, value);
                _resultVariable = value;
            }
        }
        #endregion

        #region MatchCount
        /// <summary>
        /// First is the default, so a new task handles only one match.
        /// </summary>
        private MatchCountType _matchCountType = MatchCountType.First;
        /// <summary>
        /// Gets or sets how many matches will be read or replaced.
        /// </summary>
        [Category("Behavior")]
        [Description("The maximum number of matches that will be allowed.  Note that this property is only used if a value is provided in the 'Regex Replace Pattern' property.  If no value is in that property, only a single match will occur.")]
        [DisplayName("Match Count Type")]
        public MatchCountType MatchCountType
        {
            get { return _matchCountType; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("MatchCountType", this, _matchCountType, value);
                _matchCountType = value;
            }
        }
        #endregion

        #endregion

        #region Declarations
        #region Version
        private const String _version = "1";
        #endregion

        #region State Information
        private ITaskCore _taskCore;
        #endregion

        #region Public Methods
        internal ITaskCore TaskCore
        {
            get
            {
                return _taskCore;
            }
            set { _taskCore = value; }
        }

        public RegexTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {
        }

        #endregion

        #endregion

        #region Configuration Properties

        #region Property TaskTypeName
        [Browsable(false)]
        public string TaskTypeName
        {
            get { return "Regex"; }
        }
        #endregion

        #region TreePath
        [Browsable(false)]
        public string TreePath
        {
            get
            {
                return "Variables";
            }
        }
        #endregion

        #endregion

        #region Serialization Support

        // The deserialization ctor *must* be protected to prevent sub-classes from throwing verification
        // exceptions at run time. The ctor also *must* match the signature above.

        protected RegexTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();

            string ver = info.GetString("RegexTaskVersion");
            switch (ver)
            {
                case "1":
                    // TaskCore is restored first, because each setter below records undo through
                    // it.
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    this.RegexOptions = (RegexOptions)info.GetValue("RegexOptions", typeof(System.Text.RegularExpressions.RegexOptions));
                    this.RegexMatchPattern = info.GetString("RegexMatchPattern");
                    this.RegexReplacePattern = info.GetString("RegexReplacePattern");
                    this.SourceText = info.GetString("SourceText");
                    this.ResultVariable = info.GetString("ResultVariable");
                    // Enums are stored boxed and read back with GetValue and a cast.
                    this.MatchCountType = (MatchCountType)info.GetValue("MatchCountType", typeof(MatchCountType));
                    break;
                default:
                    throw new SerializationException("Version not recognized");
            }
        }

        // Required to ensure that all the necessary properties are serialized correctly.  Note that even
        // if the base class implements ISerializable, classes that extend from it *must* still implement
        // ISerializable since it is an interface.  The Attribute is required to ensure that the serialization
        // formatter that is used also has the necessary permissions so that it doesn't complain during the
        // serialization of the class instance.

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("RegexTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("RegexOptions", RegexOptions);
            info.AddValue("RegexMatchPattern", RegexMatchPattern);
            info.AddValue("RegexReplacePattern", RegexReplacePattern);
            info.AddValue("SourceText", SourceText);
            info.AddValue("ResultVariable", ResultVariable);
            info.AddValue("MatchCountType", this.MatchCountType);
        }

        #endregion

        #region Task Execution
        /// <summary>
        /// The required Run method for all ITask classes.  This is where the you put the code that
        /// actually performs the work of your task.  The method body is only called when the task
        /// executes.
        /// </summary>
        public void Run()
        {
            if (string.IsNullOrEmpty(RegexMatchPattern))
            {
                throw new InvalidOperationException("You must supply a value in the 'Regex Match Pattern' property for this task to function properly.");
            }
            if (string.IsNullOrEmpty(ResultVariable))
            {
                throw new InvalidOperationException("You must supply a value in the 'Result Variable' property for this task to function properly.");
            }

            // An invalid pattern throws ArgumentException from this constructor before anything
            // else runs.
            Regex regex = new Regex(RegexMatchPattern, RegexOptions);

            // The result is typed object, because match-all mode stores a string array rather than
            // a string.
            object resultText = "";
            //
            // Read mode
            //
            if (string.IsNullOrEmpty(RegexReplacePattern))
            {
                switch (this.MatchCountType)
                {
                    case MatchCountType.None:
                        throw new InvalidOperationException("You must supply a value in the 'Match Count Type' property for this task to function properly.");

                    case MatchCountType.First:
                        // When nothing matches, Value is an empty string, so the variable is set
                        // to "" rather than left unchanged.
                        Match match = regex.Match(SourceText ?? "");
                        resultText = match.Value;

                        break;

                    case MatchCountType.All:

                        MatchCollection matches = regex.Matches(SourceText ?? "");
                        // Each match value is copied into a plain array. If nothing matches, the
                        // array is empty.
                        string[] matchedValues = new string[matches.Count];
                        for (int index = 0; index < matches.Count; index++)
                        {
                            matchedValues[index] = matches[index].Value;
                        }
                        resultText = matchedValues;

                        break;
                    default:
                        throw new NotImplementedException();
                    
                }
            }
            //
            // Replace Mode
            //
            else
            {
                switch (this.MatchCountType)
                {
                    case MatchCountType.None:
                        throw new InvalidOperationException("You must supply a value in the 'Match Count Type' property for this task to function properly.");

                    case MatchCountType.First:
                        // The count of 1 replaces only the leftmost match.
                        resultText = regex.Replace(SourceText ?? "", RegexReplacePattern, 1);

                        break;

                    case MatchCountType.All:

                        // Every match is replaced. Substitutions such as $1 in the replace pattern
                        // refer to groups in the match pattern.
                        resultText = regex.Replace(SourceText ?? "", RegexReplacePattern);

                        break;
                    default:
                        throw new NotImplementedException();
                    
                }
            }

            // The variable is written only after every check and the regex work have succeeded, so
            // a failed run leaves it unchanged.
            TaskCore.SetVariable(ResultVariable, resultText);
        }

        public void Initialize(ITaskCore taskCore)
        {
            // This gives us internal access to the TaskCore.
            TaskCore = taskCore;
        }

        public void Reset()
        {
            // no stateful data
        }

        #endregion

    }
}
