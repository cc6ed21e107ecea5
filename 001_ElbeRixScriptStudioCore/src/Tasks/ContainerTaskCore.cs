/*
 * Implements a task that holds a nested program snippet of child tasks and routes that snippet's
 * task-list change events to overridable hooks. Setting the container's ID also gives each child
 * task a new ID from the owning program's counter. Reset cascades to the child snippet. Custom
 * serialization writes a version tag and then the child snippet, and the deserialization
 * constructor reads them back, rejecting unknown versions. ShouldSerializeChildSnippet is checked
 * in both directions, so subclasses can leave the child snippet out.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Xml.Serialization;
using ElbeRix.ScriptStudio.Core.Serialization;
using System.Runtime.Serialization;
using ElbeRix.ScriptStudio.Core.Data;


namespace ElbeRix.ScriptStudio.Core.Tasks
{
    [Serializable()]
    internal class ContainerTaskCore : TaskCore, IContainerTaskCore
    {
        /// <summary>
        /// Stored under "ContainerTaskVersion"; the deserialization constructor only accepts "1",
        /// so a new value needs a matching case there.
        /// </summary>
        private const string _version = "1";

        public override int ID
        {
            get
            {
                return base.ID;
            }
            internal set
            {
                base.ID = value;
                // Child IDs are drawn in list order from the owning program's NextTaskID, so every
                // child gets a fresh number whenever the container is renumbered.
                ProgramSnippet progSnippet = ChildSnippet as ProgramSnippet;

                foreach (ITaskCore t in this.ChildSnippet.Tasks)
                {
                    TaskCore task = t as TaskCore;
                    // ID is virtual, so a child that is itself a container runs this setter too
                    // and renumbers its own children recursively.
                    task.ID = progSnippet.Program.NextTaskID;
                }
                
            }
        }
        private IProgramSnippet _childSnippet;
        [Browsable(false)]
        public IProgramSnippet ChildSnippet
        {
            get
            {
                return _childSnippet;
            }
            // The handler is removed from the old snippet before the new one is subscribed, so a
            // replaced snippet no longer drives this task; assigning null only unsubscribes.
            protected set
            {

                if (_childSnippet != null)
                {
                    _childSnippet.TaskListChanged -= new ListChangedEventHandler(ProgramSnippet_ListChanged);
                }
                _childSnippet = value;
                if (_childSnippet != null)
                {
                    _childSnippet.TaskListChanged += new ListChangedEventHandler(ProgramSnippet_ListChanged);
                }
            }
        }

        /// <summary>
        /// GetObjectData and the deserialization constructor must see the same value, or the
        /// "ChildSnippet" key is written but never read, or read but never written.
        /// </summary>
        protected virtual bool ShouldSerializeChildSnippet
        {
            get 
            { 
                return true; 
            }
        }

        #region Constructors
        internal ContainerTaskCore(IContainerTaskImplementation taskImplementation, ProgramSnippet parentSnippet)
            : base(taskImplementation)
        {
            CommonConstructor();
            // The child snippet shares the parent's program, so child IDs come from the same
            // counter. Assigning through the property subscribes to its list events.
            this.ChildSnippet = new ProgramSnippet(parentSnippet.Program, parentSnippet);
        }

        private void CommonConstructor()
        {
           
        }

        #endregion Constructors

        internal override void Delete()
        {
            base.Delete();
        }

        internal override TaskControl CreateControl()
        {
            // A cached control is reused and rebound to this core; a ContainerTaskControl is only
            // created when none exists yet.
            TaskControl control = this.Control;
            if (control == null)
            {
                control = new ContainerTaskControl(this);
                this.Control = control;
            }
            else
            {
                control.TaskCore = this;
            }
            return control;
        }


        internal override void Reset()
        {
            base.Reset();
            // Base state is reset first, then every task in the child snippet.
            ChildSnippet.Reset();
        }

        #region Event Handling Members
        

        private void ProgramSnippet_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    OnTaskAdded(e);
                    break;


                case ListChangedType.ItemChanged:
                    OnTaskChanged(e);
                    break;

                case ListChangedType.ItemDeleted:
                    OnTaskDeleted(sender as TaskCore);
                    break;


                case ListChangedType.Reset:
                case ListChangedType.ItemMoved:
                case ListChangedType.PropertyDescriptorAdded:
                case ListChangedType.PropertyDescriptorDeleted:
                case ListChangedType.PropertyDescriptorChanged:
                    // do not do anything
                    break;

                // ListChangedType values not listed above throw here, so a new value cannot pass
                // unnoticed.
                default:
                    throw new InvalidOperationException("Make this switch statement aware of the ListChangedType: " + e.ListChangedType);
            }
        }
        #endregion Event Handling Members

        #region Protected Methods


        /// <summary>
        /// The hooks are empty here; subclasses override them to react to changes in the child
        /// list.
        /// </summary>
        protected virtual void OnTaskDeleted(TaskCore task)
        {
           
        }
        protected virtual void OnTaskChanged(ListChangedEventArgs e)
        {
            
        }

        protected virtual void OnTaskAdded(ListChangedEventArgs e)
        {
           
        }

        #endregion Protected Methods

        #region Serialization/Deserialization
        /// <summary>
        /// Constructor used by the .NET Serialization Engine
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ContainerTaskCore(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Base fields were already restored by the base constructor; this reads the tag
            // GetObjectData wrote after them.
            string version = info.GetString("ContainerTaskVersion");

            switch (version)
            {
                case "1":

                    if (this.ShouldSerializeChildSnippet)
                    {
                        // Assigning through the property reattaches the list-changed handler to
                        // the restored snippet.
                        this.ChildSnippet = info.GetValue("ChildSnippet", typeof(ProgramSnippet)) as ProgramSnippet;
                    }
               
                     break;
                default:
                    throw new SerializationException("Version not recognized");
            }
            CommonConstructor();
        }
        /// <summary>
        /// ISerializable implementation. Used by the .NET Serialization Engine
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The write order is standard steps, then base fields, then this class's version and
            // child snippet, which matches what the constructor expects.
            ProgramSerialization.HandleStandardSerializationSteps(info, context);
            base.GetObjectData(info, context);
            info.AddValue("ContainerTaskVersion", _version);
            if (this.ShouldSerializeChildSnippet)
            {
                info.AddValue("ChildSnippet", this.ChildSnippet);
            }
        }
        #endregion   
    }
}
