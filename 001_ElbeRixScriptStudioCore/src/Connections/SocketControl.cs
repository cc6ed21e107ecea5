/*
 * Base user control for input and output sockets, holding the input or output object the socket
 * stands for. The derived socket controls read that object back through their typed Input and
 * Output properties. The parameterless constructor, used by the designer, leaves the object null,
 * so those properties then return null.
 */
using System.Windows.Forms;

using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Core.Connections
{
    public partial class SocketControl : UserControl
    {
        #region Public methods

        internal InputOutputBase InputOrOutput
        {
            get { return _inputOrOutput; }
            set { _inputOrOutput = value; }
        }
        private InputOutputBase _inputOrOutput;

        public SocketControl()
        {
            InitializeComponent();

            CommonConstructor();
        }

        protected internal SocketControl(InputOutputBase inputOrOutput)
        {
            InitializeComponent();

            InputOrOutput = inputOrOutput;

            CommonConstructor();
        }

        void CommonConstructor()
        {
        }
        #endregion Public methods

        #region Event handlers

        private void SocketControl_ParentChanged(object sender, System.EventArgs e)
        {
            TaskControl taskControl = Parent as TaskControl;
        }
        #endregion Event handlers

        #region Implementation

        #endregion Implementation
    }
}
