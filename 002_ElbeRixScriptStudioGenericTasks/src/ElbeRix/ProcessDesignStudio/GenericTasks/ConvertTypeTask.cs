/*
 * Converts the value of one script variable to another runtime type and stores the result in a
 * second variable. Three properties hold the source variable name, the target type name and the
 * result variable name. Each property setter logs an undo item through the task core before it
 * stores the new value, so Initialize or deserialization must supply TaskCore before any property
 * is edited. Run reads the source variable, resolves the type by name, converts the value and
 * writes it back through the same task core. Instances are saved and restored through versioned
 * ISerializable data.
 */
using System;
using System.Text;
using ElbeRix.ScriptStudio.Core.Tasks;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Expressions;

namespace ElbeRix.ProcessDesignStudio.GenericTasks
{
    [Serializable]
    public class ConvertTypeTask : ITaskImplementation, ISerializable
    {
        /// <summary>
        /// The version tag that GetObjectData writes, and the only value the deserializing
        /// constructor accepts; any other tag throws SerializationException.
        /// </summary>
        const string _version = "1";

        /// <summary>
        /// Host services for variables, undo and run results. Initialize or the deserializing
        /// constructor sets it, and every property setter and Run depends on it.
        /// </summary>
        ITaskCore _taskCore;
        internal ITaskCore TaskCore
        {
            get { return _taskCore; }
            set { _taskCore = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public string TaskTypeName
        {
            get { return "Convert Type"; }
        }

        [System.ComponentModel.Browsable(false)]
        public string TreePath
        {
            get { return "Variables"; }
        }

        string _convertVariable;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Convert Variable")]
        [System.ComponentModel.Description("The variable that contains a value to be converted")]
        [System.ComponentModel.Editor(typeof(ElbeRix.ScriptStudio.Core.Design.PropertyEditors.VariableEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ConvertVariable
        {
            get { return _convertVariable; }
            set 
            {
                // Records the old and new value before the field changes, which lets undo restore
                // the earlier name.
                TaskCore.AddUndoPropertyChangedItem("ConvertVariable", this, _convertVariable, value); 
                _convertVariable = value; 
            }
        }

        string _resultingVariable;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Resulting Variable")]
        [System.ComponentModel.Description("The variable that will contain the converted value")]
        [System.ComponentModel.Editor(typeof(ElbeRix.ScriptStudio.Core.Design.PropertyEditors.VariableEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ResultingVariable
        {
            get { return _resultingVariable; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("ResultingVariable", this, _resultingVariable, value); 
                _resultingVariable = value; 
            }
        }

        string _conversionType;
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DisplayName("Convert to Type")]
        [System.ComponentModel.Description("The type to which the Convert Variable's value will be converted")]
        [System.ComponentModel.Editor(typeof(ElbeRix.ScriptStudio.GenericTasks.Forms.PropertyEditors.TypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ConversionType
        {
            get { return _conversionType; }
            set 
            {
                TaskCore.AddUndoPropertyChangedItem("ConversionType", this, _conversionType, value); 
                _conversionType = value; 
            }
        }
        
        #region "Constructors"

        public ConvertTypeTask()
        {
            CommonConstructor();
        }

        void CommonConstructor()
        {
            
        }
        #endregion

        #region "ISerializable Implementation"

        /// <summary>
        /// TaskCore is restored first; the properties are set on their fields, so loading records no
        /// undo item.
        /// </summary>
        protected ConvertTypeTask(SerializationInfo info, StreamingContext context)
        {
            CommonConstructor();



            // The key names read here must match those written in GetObjectData.
            string version = info.GetString("ConvertTypeTaskVersion");

            switch (version)
            {
                case _version:
                    {
                        TaskCore = (ITaskCore)info.GetValue("TaskCore", typeof(ITaskCore));
                        // Set on the fields: loading records no undo item.
                        this._convertVariable = info.GetString("ConvertVariable");
                        this._conversionType = info.GetString("ConversionType");
                        this._resultingVariable = info.GetString("ResultingVariable");
                        break;
                    }
                default: { throw new SerializationException("Version not recognized"); }
            }
        }


        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Each key written here is read back by the deserializing constructor under the same
            // name.
            info.AddValue("ConvertTypeTaskVersion", _version);
            info.AddValue("TaskCore", TaskCore);
            info.AddValue("ConvertVariable", ConvertVariable);
            info.AddValue("ConversionType", ConversionType);
            info.AddValue("ResultingVariable", ResultingVariable);
        }

        #endregion

        #region "ITaskImplementation Implementation"
        public void Run()
        {
            Variable convertVariable = this.TaskCore.GetVariable(this.ConvertVariable);
            // Type.GetType needs a namespace-qualified name such as "System.Int32", or an
            // assembly-qualified one for types outside the core library. For example, a string
            // value "42" with "System.Int32" becomes a boxed int 42.
            Type conversionType = Type.GetType(this.ConversionType);
            object value = Convert.ChangeType(convertVariable.Value, conversionType);
            this.TaskCore.SetVariable(this.ResultingVariable, value);
        }

        public void Initialize(ITaskCore taskCore)
        {
            // Must be called before any property setter or Run, because both go through TaskCore.
            this.TaskCore = taskCore;
        }

        /// <summary>
        /// The task keeps no state between runs apart from its configured properties, so there is
        /// nothing to clear.
        /// </summary>
        public void Reset()
        {
            
        }
        #endregion

    }
}
