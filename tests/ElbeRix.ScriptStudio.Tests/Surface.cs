using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.ScriptStudio.Core.Expressions;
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
            this._form.Size = new Size(800, 600);
            this._form.Controls.Add(this.DesignSurface);
            this._form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// The design surface that a window of the program holds.
        /// </summary>
        public Surface(DesignSurface designSurface)
        {
            this.DesignSurface = designSurface;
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
        /// Drops a task type from the toolbox onto the surface, right of the tasks already there,
        /// so that it lands on no line (a task dropped on a line is put into it).
        /// </summary>
        public TaskCore Drop(Type taskType)
        {
            ContainedDesignSurface target = this.DesignSurface.ContainedDesignSurface;
            TaskCore[] before = target.ProgramSnippet.Tasks.ToArray();
            Rectangle[] frames = target.TaskControls.Select(control => control.Bounds).ToArray();
            Point screen = target.PointToScreen(new Point(frames.Max(frame => frame.Right) + 150, frames.Min(frame => frame.Bottom) + 100));
            DragEventArgs drop = new DragEventArgs(new DataObject(taskType), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { drop });
            return target.ProgramSnippet.Tasks.Except(before).Single();
        }

        /// <summary>
        /// Links an output of one task to the first input of another by dropping the input on the
        /// output's socket, as a drag between sockets does, so the surface draws the line.
        /// </summary>
        public static void Link(TaskCore from, TaskCore to, int output = 0)
        {
            OutputSocketControl socket = from.Control.OutputControls.Single(control => control.Output == from.Outputs[output]);
            DataObject dragged = new DataObject(typeof(Input).FullName, to.Inputs[0]);
            DragEventArgs drop = new DragEventArgs(dragged, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(socket, new object[] { drop });
            Application.DoEvents();
        }

        /// <summary>
        /// Presses the left button on the task, moves the mouse by the offset and releases it.
        /// </summary>
        public static void Drag(TaskCore task, int dx, int dy)
        {
            Control control = task.Control;
            Cursor.Position = control.PointToScreen(new Point(5, 5));
            Mouse(control, "OnMouseDown", MouseButtons.Left);
            Cursor.Position = new Point(Cursor.Position.X + dx, Cursor.Position.Y + dy);
            Mouse(control, "OnMouseMove", MouseButtons.Left);
            Mouse(control, "OnMouseUp", MouseButtons.Left);
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the task twice in a row.
        /// </summary>
        public static void DoubleClick(TaskCore task)
        {
            for (int click = 0; click < 2; click++)
            {
                Mouse(task.Control, "OnMouseDown", MouseButtons.Left);
                Mouse(task.Control, "OnMouseUp", MouseButtons.Left);
            }
            Application.DoEvents();
        }

        private static void Mouse(Control control, string handler, MouseButtons button)
        {
            MethodInfo method = typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(control, new object[] { new MouseEventArgs(button, 1, 5, 5, 0) });
        }

        /// <summary>
        /// Gives the task's property an expression, as the Expressions editor does.
        /// </summary>
        public static void Express(TaskCore task, string property, string text)
        {
            task.Expressions.Add(new Expression(task.PropertiesThatCanHaveAnExpression[property], text));
        }

        /// <summary>
        /// The value of a variable seen from the program's top snippet.
        /// </summary>
        public object Variable(string name)
        {
            return this.Program.ProgramSnippet.GetVariables(VariableScopes.All)[name].Value;
        }

        public void Run()
        {
            // Lets the surface finish creating and painting its controls before the run's
            // threads start updating them.
            Application.DoEvents();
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
            // The pointer leaves with the window. Line controls are pooled across surfaces and keep
            // the handlers of the surface that drew them first, so a line of the next surface that
            // appears under a pointer a drag left there calls this closed surface.
            Cursor.Position = Point.Empty;
            this._form.Dispose();
        }
    }
}
