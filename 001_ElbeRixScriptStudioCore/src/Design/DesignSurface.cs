using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Expressions;
using System.ComponentModel;
using System.Linq;

namespace ElbeRix.ScriptStudio.Core.Design
{
    public partial class DesignSurface : UserControl
    {
        #region Public Members

        /// <summary>
        /// Occurs when one or more nodes are selected.
        /// </summary>
        public event TaskControlsSelectedEventHandler TasksSelected;
        /// <summary>
        /// Occurs when the zoom factor changes.
        /// </summary>
        public event EventHandler ZoomFactorChanged;
        /// <summary>
        /// An event that is raised when a task is added.
        /// </summary>
        public event TaskEventHandler TaskAdded;

        /// <summary>
        /// An event that is raised when the ProgramSnippet has changed.
        /// </summary>
        public event EventHandler ProgramSnippetChanged;
        /// <summary>
        /// An event that is raised when the program has started.
        /// </summary>
        public event EventHandler ProgramStarted;
        /// <summary>
        /// An event that is raised when the program has stopped.
        /// </summary>
        public event EventHandler ProgramStopped;


        /// <summary>
        /// Gets or sets the zoom factor.
        /// </summary>
        [Browsable(false)]
        public float ZoomFactor
        {
            [DebuggerStepThrough]
            get { return uxContainedDesignSurface.ZoomFactor; }
            [DebuggerStepThrough]
            set { uxContainedDesignSurface.ZoomFactor = value; }
        }
        /// <summary>
        /// Gets or sets the zoom factor as a percentage.
        /// </summary>
        [Browsable(false)]
        public int ZoomPercent
        {
            // Truncates toward zero, so a factor of 1.255 reads as 125, not 126.
            get { return (int)(ZoomFactor * 100.0f); }
            // Integer percent maps to a factor, e.g. 150 becomes 1.5; fractional percents cannot
            // be set this way.
            set { ZoomFactor = ((float)value) / 100.0f; }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Exposes the inner surface that holds the program, snippet and view state; this control
        /// forwards to it.
        /// </summary>
        internal ContainedDesignSurface ContainedDesignSurface
        {
            [DebuggerStepThrough]
            get { return uxContainedDesignSurface; }
        }

        /// <summary>
        /// The data model of this design surface.
        /// </summary>
        public Program Program
        {
            [DebuggerStepThrough]
            get { return uxContainedDesignSurface.Program; }
            [DebuggerStepThrough]
            private set { uxContainedDesignSurface.Program = value; }
        }
        /// <summary>
        /// The current ProgramSnippet that is visible on the surface.
        /// </summary>
        internal ProgramSnippet ProgramSnippet
        {
            [DebuggerStepThrough]
            get { return uxContainedDesignSurface.ProgramSnippet; }
        }
        /// <summary>
        /// The ContainerTask represented by the current ProgramSnippet.
        /// </summary>
        internal ContainerTaskCore ParentContainerTask
        {
            [DebuggerStepThrough]
            get { return uxContainedDesignSurface.ParentContainerTask; }
            [DebuggerStepThrough]
            set { uxContainedDesignSurface.ParentContainerTask = value; }
        }
        /// <summary>
        /// The filename of the last program that has been loaded or saved.
        /// This property is set by LoadProgram and SaveProgram.
        /// </summary>
        private string _filename = null;

        #endregion

        #region Properties

        public string Filename
        {
            [DebuggerStepThrough]
            get { return _filename; }
            [DebuggerStepThrough]
            private set { _filename = value; }
        }
        public string[] UndoHistory
        {
            [DebuggerStepThrough]
            get { return Program.UndoHistory; }
        }
        public string[] RedoHistory
        {
            [DebuggerStepThrough]
            get { return Program.RedoHistory; }
        }
        public string[] CommandlineArguments
        {
            [DebuggerStepThrough]
            get { return uxContainedDesignSurface.CommandlineArguments; }
            [DebuggerStepThrough]
            set { uxContainedDesignSurface.CommandlineArguments = value; }
        }

        #endregion

        #region Constructor

        public DesignSurface()
        {
            InitializeComponent();
            CommonConstructor();
        }
        private void CommonConstructor()
        {
            // In the visual designer no program is created and no events are wired, so designer
            // previews never touch the data model.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                // Do nothing while in visual designer.
            }
            else
            {
                // Initialize the program.
                Program = new Program();

                // Set the styles.
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                // Together with DoubleBuffer and UserPaint this lets the control paint itself in
                // one pass without flicker from background erasing.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                // Subscribe to events.
                uxContainedDesignSurface.ZoomFactorChanged += new EventHandler(uxContainedDesignSurface_ZoomFactorChanged);
                // Inner surface events are re-raised with this control as sender, so subscribers
                // never see the inner control.
                uxContainedDesignSurface.TasksSelected += new TaskControlsSelectedEventHandler(uxContainedDesignSurface_TasksSelected);
                uxContainedDesignSurface.TaskAdded += new TaskEventHandler(uxContainedDesignSurface_TaskAdded);
                uxContainedDesignSurface.ProgramSnippetChanged += new EventHandler(uxContainedDesignSurface_ProgramSnippetChanged);
                // Program start and stop are passed on with the original sender and arguments,
                // unlike the other re-raised events.
                uxContainedDesignSurface.ProgramStarted += new EventHandler(Program_ProgramStarted);
                uxContainedDesignSurface.ProgramStopped += new EventHandler(Program_ProgramStopped);

                // Set the background color.
                this.BackColor = Globals.DesignSurfaceBackColor;
            }
        }

        #endregion

        #region Event Handling

        private void DesignSurface_Load(object sender, EventArgs e)
        {
        }
        private void DesignSurface_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the inner surface sized to the visible area whenever this control is resized.
            uxContainedDesignSurface.AdjustSurfaceSize(false);
        }
        private void uxContainedDesignSurface_ZoomFactorChanged(object sender, EventArgs e)
        {
            if (ZoomFactorChanged != null)
                ZoomFactorChanged(this, new EventArgs());
        }
        private void uxContainedDesignSurface_TaskAdded(object sender, TaskEventArgs e)
        {
            if (TaskAdded != null)
                TaskAdded(this, e);
        }
        private void uxContainedDesignSurface_TasksSelected(object sender, TaskControlsSelectedEventArgs e)
        {
            if (TasksSelected != null)
                TasksSelected(this, e);
        }
        private void uxContainedDesignSurface_ProgramSnippetChanged(object sender, EventArgs e)
        {
            if (ProgramSnippetChanged != null)
                ProgramSnippetChanged(this, new EventArgs());
        }
        private void uxNavigate_MouseDown(object sender, MouseEventArgs e)
        {
            Point buttonOffset = this.uxNavigate.PointToScreen(new Point());
            // Places the navigation popup so its lower right lines up with the button's lower
            // right corner; 62 is subtracted on both axes.
            Point offset = new Point(
                buttonOffset.X - 62 + this.uxNavigate.Width,
                buttonOffset.Y - 62 + this.uxNavigate.Height);
                
            ContainedDesignSurface.Navigate(offset);
        }

        private void Program_ProgramStarted(object sender, EventArgs e)
        {
            if (ProgramStarted != null)
                ProgramStarted(sender, e);
        }
        private void Program_ProgramStopped(object sender, EventArgs e)
        {
            if (ProgramStopped != null)
                ProgramStopped(sender, e);
        }

        #endregion

        #region Public API

        /// <summary>
        /// Loads a program to this DesignSurface from a file.
        /// </summary>
        public void LoadProgram(string filename)
        {
            // Load the program from the file.
            Program = ProgramSerialization.LoadProgram(filename);
            // Remember the filename.
            Filename = filename;
            // Tell the design surface that the program has been refreshed. 
            uxContainedDesignSurface.RefreshView();
        }
        /// <summary>
        /// Stores the program in this DesignSurface to a file.
        /// </summary>
        public void SaveProgram(string filename)
        {
            // Filename is set only after the save call returns, so a failed save leaves the
            // previous filename in place.
            ProgramSerialization.SaveProgram(Program, filename);
            // Remember the filename.
            Filename = filename;
        }

        /// <summary>
        /// Loads a set of user defined functions from a file.
        /// </summary>
        public void LoadUserFunction(string filename)
        {
            // Load the user defined function into the current program.
            ProgramSerialization.LoadUserFunction(filename, Program);
            // Render the updated program.
            uxContainedDesignSurface.RefreshView();
        }
        /// <summary>
        /// Saves a single user defined function to a file.
        /// </summary>
        public void SaveUserFunction(string functionName, string filename)
        {
            UserFunction function = null;
            // Match is by exact, case-sensitive name, and the first match wins if names repeat.
            foreach (UserFunction func in this.Program.UserFunctions)
            {
                if (func.Name == functionName)
                {
                    function = func;
                    break;
                }
            }

            // An unknown name throws instead of writing an empty file.
            if (function == null)
                throw new InvalidOperationException(string.Format("Function '{0}' not found.", functionName));

            // Only the single matching function is written, not the whole program.
            ProgramSerialization.SaveUserFunction(function, filename);
        }

        public void Copy()
        {
            this.ContainedDesignSurface.Copy();
        }
        public void Cut()
        {
            this.ContainedDesignSurface.Cut();
        }
        public void Paste()
        {
            this.ContainedDesignSurface.Paste();
        }
        public void Delete()
        {
            this.ContainedDesignSurface.Delete();
        }
        public void SelectAll()
        {
            this.ContainedDesignSurface.SelectAll();
        }
        public void Reset()
        {
            this.ContainedDesignSurface.Reset();
        }
        public void ChainSelectedTasks()
        {
            this.ContainedDesignSurface.ChainSelectedTasks();
        }

        public void NavigateToTopMostSnippet()
        {
            this.ContainedDesignSurface.NavigateToTopMostSnippet();
        }
        public void NavigateBackward()
        {
            uxContainedDesignSurface.NavigateBackward();
        }
        public void NavigateBackward(int count)
        {
            uxContainedDesignSurface.NavigateBackward(count);
        }
        public void NavigateForward()
        {
            uxContainedDesignSurface.NavigateForward();
        }
        public void NavigateForward(int count)
        {
            uxContainedDesignSurface.NavigateForward(count);
        }

        /// <summary>
        /// Add a variable in the visible program snippet.
        /// </summary>
        public bool AddVariable()
        {
            // Acts on the visible snippet, so the variable lands in whichever nested part is on
            // screen.
            return VariableUtility.AddVariable(uxContainedDesignSurface.ProgramSnippet);
        }
        /// <summary>
        /// Edits an existing variable in the visible program snippet.
        /// </summary>
        public bool EditVariable(Variable variable)
        {
            return VariableUtility.EditVariable(uxContainedDesignSurface.ProgramSnippet, variable);
        }

        /// <summary>
        /// Removes the last command from the undo history and undoes it.
        /// </summary>
        public void Undo()
        {
            this.ContainedDesignSurface.Undo();
        }
        /// <summary>
        /// Removes the last command from the redo history and re-executes it.
        /// </summary>
        public void Redo()
        {
            this.ContainedDesignSurface.Redo();
        }

        /// <summary>
        /// Creates a new user defined function and shows the UI.
        /// </summary>
        public void CreateUserDefinedFunction()
        {
            this.ContainedDesignSurface.CreateUserDefinedFunction();
        }
        public void RemoveUserDefinedFunction(string name)
        {
            this.ContainedDesignSurface.RemoveUserDefinedFunction(name);
        }
        public void EditUserDefinedFunction(string name)
        {
            this.ContainedDesignSurface.EditUserDefinedFunction(name);
        }

        /// <summary>
        /// Centers all tasks of the visible program.
        /// </summary>
        public void CenterView()
        {
            this.ContainedDesignSurface.CenterView();
        }
        public void AutoArrange()
        {
            this.ContainedDesignSurface.AutoArrange();
        }

        /// <summary>
        /// Shows the program snippet that contains the task.
        /// </summary>
        public void NavigateToTask(ITaskCore taskCore)
        {
            this.ContainedDesignSurface.NavigateToTask(taskCore);
        }
        /// <summary>
        /// Shows the program snippet that contains the task identified with the ID.
        /// </summary>
        public void NavigateToTask(int taskID)
        {
            this.ContainedDesignSurface.NavigateToTask(taskID);
        }

        #endregion
    }
}
