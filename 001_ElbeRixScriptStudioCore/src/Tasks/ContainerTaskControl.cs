/*
 * Task control for container tasks; invoking its custom editor makes the hosting contained design
 * surface show this container's contents.
 */
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Design;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    internal partial class ContainerTaskControl : TaskControl
    {
        /// <summary>
        /// Null when the base task core is not a container.
        /// </summary>
        internal ContainerTaskCore TaskCore
        {
            get { return base.TaskCore as ContainerTaskCore; }
        }

        public ContainerTaskControl()
        {
            InitializeComponent();
            CommonConstructor();
        }

        internal ContainerTaskControl(TaskCore task)
            : base(task)
        {
            InitializeComponent();
            CommonConstructor();
        }

        private void CommonConstructor()
        {
        }

        protected override void OnInvokeCustomEditor()
        {
            base.OnInvokeCustomEditor();
            // The parent must be a ContainedDesignSurface; otherwise the cast yields null and the
            // next line throws NullReferenceException.
            ContainedDesignSurface parentContDesignSurf = Parent as ContainedDesignSurface;
            parentContDesignSurf.ParentContainerTask = this.TaskCore;
            parentContDesignSurf.RefreshView();
        }
    }
}
