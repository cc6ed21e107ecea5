using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.ScriptStudio.Core.Tasks;

namespace ElbeRix.ScriptStudio.Tests
{
    /// <summary>
    /// A design surface on a shown form, as the main window holds it.
    /// </summary>
    internal sealed class Surface : IDisposable
    {
        private readonly Form _form = new Form();

        public Surface()
        {
            this.DesignSurface = new DesignSurface();
            this.DesignSurface.Dock = DockStyle.Fill;
            this._form.Controls.Add(this.DesignSurface);
            this._form.Show();
            Application.DoEvents();
        }

        public DesignSurface DesignSurface { get; private set; }

        public Program Program
        {
            get { return this.DesignSurface.Program; }
        }

        public TaskCore Start
        {
            get { return (TaskCore)this.Program.ProgramSnippet.StartTasks[0]; }
        }

        /// <summary>
        /// Adds a task of the type the way a drop from the toolbox does.
        /// </summary>
        public TaskCore Drop(Type taskType)
        {
            MethodInfo addNewTask = typeof(ContainedDesignSurface).GetMethod("AddNewTask", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Type), typeof(Point) }, null);
            TaskControl control = (TaskControl)addNewTask.Invoke(this.DesignSurface.ContainedDesignSurface, new object[] { taskType, new Point(300, 200) });
            return control.TaskCore;
        }

        /// <summary>
        /// Links an output of one task to the first input of another, as a drag between sockets does.
        /// </summary>
        public static void Link(TaskCore from, TaskCore to, int output = 0)
        {
            new Connection(to.Inputs[0], from.Outputs[output]);
        }

        public void Run()
        {
            this.Program.Run();
            Assert(Ui.WaitFor(() => !this.Program.IsRunning));
            Application.DoEvents();
        }

        private static void Assert(bool condition)
        {
            Xunit.Assert.True(condition, "the program did not finish");
        }

        public void Dispose()
        {
            this._form.Dispose();
        }
    }
}
