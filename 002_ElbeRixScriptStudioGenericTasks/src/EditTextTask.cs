/*
 * Runs a wildcard search over a text and either extracts the matching text or replaces it, then
 * stores the outcome in a script variable. The editable settings live in private fields. Each
 * property setter first records an undo entry through the task core, so the task core must be set
 * before any property is assigned. The task core comes either from Initialize or from the
 * serialization constructor. Run turns the wildcard pattern into an escaped regular expression. It
 * then picks extraction or replacement by whether a replacement pattern is set, and picks one
 * match or all matches by MatchCountType.
 */
using System;
using System.Text;
using System.ComponentModel;
using Microsoft.Win32;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Runtime.Serialization;
using Flee.PublicTypes;
using System.Text.RegularExpressions;
using System.Drawing.Design;


namespace ElbeRix.ScriptStudio.GenericTasks
{
    /// <summary>
    /// A task that modifies text in a variable.
    /// </summary>
    [Serializable]
    public class EditTextTask : ITaskImplementation, ISerializable
    {
        #region Constants
        /// <summary>
        /// Written under the key "TemplateContainerTaskVersion", and the serialization constructor
        /// accepts only this value, so changing it without adding a matching case makes previously
        /// stored tasks fail to load.
        /// </summary>
        private const string _version = "1";
        #endregion

        #region ITaskImplementation Members

        ITaskCore _taskCore;

        /// <summary>
        /// Null on a task made with the public constructor until Initialize runs; any property
        /// setter called before then dereferences it and throws.
        /// </summary>
        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [Browsable(false)]
        public string TaskTypeName
        {
            get
            {
                return "Edit Text";
            }
        }

        [Browsable(false)]
        public string TreePath
        {
            get
            {
                return "Variables";
            }
        }

        #endregion

        #region Implementation
        private string _sourceText;
        private string _resultVariable;
        /// <summary>
        /// Starts empty, and Run refuses to work while it is empty or null.
        /// </summary>
        private string _matchPattern = "";
        /// <summary>
        /// Empty by default, which makes Run extract matches instead of replacing them.
        /// </summary>
        private string _replacementPattern = "";
        private MatchCountType _matchCountType = MatchCountType.First;
        private bool _ignoreCase;



        [Category("Behavior")]
        [Description("The text that is to be altered.")]
        [DisplayName("Source Text")]
        public string SourceText
        {
            get { return _sourceText; }
            set
            {
                // The undo item is recorded with the old and new values before the field is
                // overwritten, so it still sees the previous value.
                TaskCore.AddUndoPropertyChangedItem("SourceText", this, _sourceText, value);
                _sourceText = value;

            }
        }

        [Description("The name of the variable that will contain the altered text after the task has completed.")]
        [DisplayName("Result Variable")]
        [Category("Behavior")]
        [Editor(typeof(ElbeRix.ScriptStudio.Core.Design.PropertyEditors.VariableEditor), typeof(UITypeEditor))]
        public string ResultVariable
        {
            get { return _resultVariable; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("ResultVariable", this, _resultVariable, value);
                _resultVariable = value;

            }
        }

        [DisplayName("Match Pattern")]
        [Description("The pattern to search for in the source text.  You can use two wildcard characters: ? and *.  The ? denotes any single character, and the * denotes any number of any characters.")]
        [Category("Behavior")]
        public string MatchPattern
        {
            get { return _matchPattern; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("MatchPattern", this, _matchPattern, value);
                _matchPattern = value;

            }
        }

        [Description("The pattern that will be used to replace the matched text.")]
        [DisplayName("Replacement Pattern")]
        [Category("Behavior")]
        public string ReplacementPattern
        {
            get { return _replacementPattern; }
            set
            {
                TaskCore.AddUndoPropertyChangedItem("ReplacementPattern", this, _replacementPattern, value);
                _replacementPattern = value;

            }
        }

        [Category("Behavior")]
        [Description("Specify 'First' to replace only the first occurance.  Specify 'All' to replace all occurances.")]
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

        [Description("Specify true to ignore character case when performing the search.  Specify false to make the search case-sensitive.")]
        [Category("Behavior")]
        [DisplayName("Ignore Case")]
        public bool IgnoreCase
        {
            get { return _ignoreCase; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("IgnoreCase", this, _ignoreCase, value);
                _ignoreCase = value;
 
            }
        }
        







        #endregion

        #region Serialization



        public EditTextTask()
        {
            CommonConstructor();
        }

        private void CommonConstructor()
        {

        }


        /// <summary>
        /// Rebuilds the task from the values written by GetObjectData, choosing the read logic by
        /// the stored version string.
        /// </summary>
        protected EditTextTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();
            string taskVersion = info.GetString("TemplateContainerTaskVersion");

            //Include a complete switch statement for each version that might contain missing values.

            switch (taskVersion)
            {
                case _version:


                    // The task core has to be restored before the other properties, because each
                    // following setter records undo through it and would fail on a null core.
                    TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                    SourceText = info.GetString("SourceText");
                    ResultVariable = info.GetString("ResultVariable");
                    MatchPattern = info.GetString("MatchPattern");
                    ReplacementPattern = info.GetString("ReplacementPattern");
                    // GetValue returns an object, so the enum is cast back from the boxed value.
                    MatchCountType = (MatchCountType)info.GetValue("MatchCountType", typeof(MatchCountType));
                    IgnoreCase = info.GetBoolean("IgnoreCase");

                    break;


                default:
                    // Any stored version other than the current one is rejected rather than read
                    // with the wrong layout.
                    throw new SerializationException("Version not recognized");
            }
        }

        #endregion

        #region ISerializable Members

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Key names here must match the ones the serialization constructor reads, including
            // the version key.
            info.AddValue("TemplateContainerTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("SourceText", SourceText);
            info.AddValue("ResultVariable", ResultVariable);
            info.AddValue("MatchPattern", MatchPattern);
            info.AddValue("ReplacementPattern", ReplacementPattern);
            info.AddValue("MatchCountType", MatchCountType);
            info.AddValue("IgnoreCase", IgnoreCase);
        }


        #endregion


        #region ITaskImplementation Members



        /// <summary>
        /// Turns the wildcard pattern into a regex, then either extracts matches or replaces them,
        /// and stores the outcome in ResultVariable. A null SourceText is searched as empty text.
        /// </summary>
        public void Run()
        {

            // Both required settings are checked before any regex work, so a misconfigured task
            // fails with a message naming the missing property.
            if (String.IsNullOrEmpty(MatchPattern))
            {
                throw new InvalidOperationException("You must supply a value in the 'Match Pattern' property for this task to function properly.");
            }
            if (String.IsNullOrEmpty(ResultVariable))
            {
                throw new InvalidOperationException("You must supply a value in the 'Result Variable' property for this task to function properly.");
            }

            // Singleline lets the inserted '.' match line breaks, so a '*' can span several lines
            // of the source text. CultureInvariant keeps IgnoreCase comparisons independent of the
            // current culture.
            RegexOptions options = RegexOptions.ExplicitCapture | RegexOptions.Singleline | RegexOptions.CultureInvariant;
            if (IgnoreCase)
            {
                options = options | RegexOptions.IgnoreCase;
            }

            string matchPattern = MatchPattern;
            string replacementPattern = ReplacementPattern;

            // Backslash must be escaped first; otherwise the backslashes added by the following
            // replacements would be doubled. For example "a+b" becomes "a\+b", but with the order
            // reversed it would become "a\\+b", meaning one or more literal backslashes.
            matchPattern = matchPattern.Replace(@"\", @"\\");
            matchPattern = matchPattern.Replace(@"+", @"\+");
            matchPattern = matchPattern.Replace(@"$", @"\$");
            matchPattern = matchPattern.Replace(@".", @"\.");
            matchPattern = matchPattern.Replace(@"^", @"\^");
            matchPattern = matchPattern.Replace(@"#", @"\#");
            matchPattern = matchPattern.Replace(@"(", @"\(");
            matchPattern = matchPattern.Replace(@")", @"\)");
            matchPattern = matchPattern.Replace(@"[", @"\[");
            matchPattern = matchPattern.Replace(@"]", @"\]");

            // Braces and the bar are regex metacharacters too, so they are escaped to stay
            // literal; '?' and '*' are left for the wildcard step.
            matchPattern = matchPattern.Replace(@"{", @"\{");
            matchPattern = matchPattern.Replace(@"}", @"\}");
            matchPattern = matchPattern.Replace(@"|", @"\|");

            // Wildcards are translated only after escaping, so the '.' inserted here is not
            // escaped into a literal dot. ? matches exactly one character, and * becomes .*, any
            // number of characters. For example, "a*.txt" becomes "a.*\.txt".
            matchPattern = matchPattern.Replace(@"?", @".");
            matchPattern = matchPattern.Replace(@"*", @".*");

            // Doubling '$' makes Regex.Replace insert the replacement literally: "$1" becomes
            // "$$1", which yields the text "$1" instead of a group reference.
            replacementPattern = replacementPattern.Replace(@"$", @"$$");

            Regex re = new Regex(matchPattern, options);

            // Ends up holding a string for the First case and for both replacement cases, or a
            // string array for extracting all matches, so the variable's type depends on the mode.
            object result = @"";
            // Tests the property, not the escaped copy, so a null or empty replacement pattern
            // selects extraction.
            if (String.IsNullOrEmpty(ReplacementPattern))
            {
                switch (MatchCountType)
                {
                    // None is rejected in both modes because it names neither one match nor all.
                    case MatchCountType.None:
                        throw new InvalidOperationException("You must supply a value in the 'Match Count Type' property for this task to function properly.");

                    case MatchCountType.First:
                        // When nothing matches, the value of the returned match is an empty
                        // string, so the variable receives "".
                        Match m = re.Match(SourceText ?? "");

                        result = m.Value;
                        break;

                    case MatchCountType.All:
                        // Collects the text of each non-overlapping match in source order; zero
                        // matches yields an empty array.
                        MatchCollection mc = re.Matches(SourceText ?? "");
                        string[] res = new string[mc.Count];
                        for (int i = 0; i < mc.Count; i++)
                        {
                            res[i] = mc[i].Value;
                        }
                        result = res;
                        break;
                    default:
                        throw new NotSupportedException();


                }
            }
            else
            {
                switch (MatchCountType)
                {
                    case MatchCountType.None:
                        throw new InvalidOperationException("You must supply a value in the 'Match Count Type' property for this task to function properly.");

                    case MatchCountType.First:
                        // The count of 1 limits replacement to the leftmost match. For source
                        // "abcabc", pattern "b" and replacement "X", this gives "aXcabc", while
                        // All gives "aXcaXc".
                        result = re.Replace(SourceText ?? "", replacementPattern, 1);
                        break;

                    case MatchCountType.All:
                        result = re.Replace(SourceText ?? "", replacementPattern);
                        break;
                    default:
                        throw new NotSupportedException();


                }
            }

            // The variable named by ResultVariable receives the result only after every check and
            // the regex work have succeeded.
            TaskCore.SetVariable(ResultVariable, result);
        }

        /// <summary>
        /// Supplies the task core that the property setters and Run rely on.
        /// </summary>
        public void Initialize(ITaskCore taskCore)
        {
            TaskCore = taskCore;
        }

        /// <summary>
        /// Nothing to clear, since Run keeps no state between runs.
        /// </summary>
        public void Reset()
        {

        }

        #endregion
    }
}
