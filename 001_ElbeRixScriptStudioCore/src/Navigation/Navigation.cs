/*
 * Places the container tree and the bird's-eye view side by side and gives both the same design
 * surface; the setter forwards each value, so passing null also hides the tree.
 */
using ElbeRix.ScriptStudio.Core.Design;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Navigation
{
    public partial class Navigation : UserControl
    {
        private DesignSurface _referencedDesignSurface;
        public DesignSurface ReferencedDesignSurface
        {
            get { return _referencedDesignSurface; }
            set
            {
                _referencedDesignSurface = value;
                uxBirdsEyeView.ReferencedDesignSurface = _referencedDesignSurface;
                uxContainerTree.ReferencedDesignSurface = _referencedDesignSurface;
            }
        }

        public Navigation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter, not the field, is used so that both child views get the surface.
        /// </summary>
        public Navigation(DesignSurface referencedDesignSurface)
        {
            InitializeComponent();

            ReferencedDesignSurface = referencedDesignSurface;
        }
    }
}
