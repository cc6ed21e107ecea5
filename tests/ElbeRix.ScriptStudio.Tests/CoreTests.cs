using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.ComponentModel;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Navigation;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Tasks.UserFunctions;
using ElbeRix.ScriptStudio.GenericTasks;
using Xunit;

namespace ElbeRix.ScriptStudio.Tests
{
    /// <summary>
    /// Each test builds its own Surface and disposes it at the end, so no task, link or undo step
    /// carries over to another test.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Fills the dialog and presses OK. A dialog that refuses stays open with the message its
        /// error provider shows at the control; that message is read and the dialog cancelled.
        /// </summary>
        private static void PressOk<T>(Action<T> fill, string control, Action<string> refused) where T : Form
        {
            Ui.Answer<T>(form =>
            {
                fill(form);
                form.DialogResult = DialogResult.OK;
                // The dialog gets 500 ms after OK to validate and close; if it is still visible
                // after that, it refused.
                Timer settle = new Timer { Interval = 500 };
                settle.Tick += (sender, e) =>
                {
                    // Disposed on the first tick, so the check runs only once.
                    settle.Dispose();
                    if (form.Visible)
                    {
                        // The private error provider is read through reflection; Single throws
                        // unless exactly one control has the given name.
                        refused(((ErrorProvider)typeof(T).GetField("uxErrorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).GetError(form.Controls.Find(control, true).Single()));
                        // Cancelling closes the refusing dialog, so the call that showed it
                        // returns and the test goes on.
                        form.DialogResult = DialogResult.Cancel;
                    }
                };
                settle.Start();
            });
        }

        [Fact]
        public void FlowRunsInOrderFromStart()
        {
            using (Surface surface = new Surface())
            {
                // The first task sleeps longer than the second, so the logged order comes from the
                // links and not from timing.
                TaskCore first = surface.Drop(typeof(SleepTask));
                TaskCore second = surface.Drop(typeof(SleepTask));
                ((SleepTask)first.TaskImplementation).SleepTime = 50;
                ((SleepTask)second.TaskImplementation).SleepTime = 10;
                Surface.Link(surface.Start, first);
                Surface.Link(first, second);

                surface.Run();

                Assert.Equal(RunResult.SucceededTrue, first.RunResult);
                Assert.Equal(RunResult.SucceededTrue, second.RunResult);
                string[] logged = surface.Program.RuntimeLog.Select(entry => entry.TaskName).ToArray();
                // Each log entry names its task as "Name (ID)".
                Assert.Equal(new[] { "Start (" + surface.Start.ID + ")", "Sleep (" + first.ID + ")", "Sleep (" + second.ID + ")" }, logged);
            }
        }

        [Fact]
        public void FalseConditionAndDisabledTaskAreSkipped()
        {
            using (Surface surface = new Surface())
            {
                TaskCore conditional = surface.Drop(typeof(SleepTask));
                TaskCore disabled = surface.Drop(typeof(SleepTask));
                TaskCore last = surface.Drop(typeof(SleepTask));
                // A false condition gives SucceededFalse without stopping the chain: the disabled
                // task is passed over and the last task still runs.
                conditional.Condition = "1 > 2";
                disabled.Disable = true;
                Surface.Link(surface.Start, conditional);
                Surface.Link(conditional, disabled);
                Surface.Link(disabled, last);

                surface.Run();

                Assert.Equal(RunResult.SucceededFalse, conditional.RunResult);
                Assert.Equal(RunResult.Disabled, disabled.RunResult);
                Assert.Equal(RunResult.SucceededTrue, last.RunResult);
            }
        }

        [Fact]
        public void FailingTaskStopsItsBranchOrTakesTheErrorOutput()
        {
            using (Surface surface = new Surface())
            {
                TaskCore failing = surface.Drop(typeof(SleepTask));
                TaskCore next = surface.Drop(typeof(SleepTask));
                ((SleepTask)failing.TaskImplementation).GenerateError = true;
                Surface.Link(surface.Start, failing);
                Surface.Link(failing, next);

                surface.Run();
                Assert.Equal(RunResult.Failed, failing.RunResult);
                // With the default StopOnError, a failure ends the branch and the next task never
                // runs.
                Assert.Equal(RunResult.None, next.RunResult);

                TaskCore onError = surface.Drop(typeof(SleepTask));
                failing.StopOnError = false;
                // Set before linking, because output 1 is the error socket that this property
                // creates.
                failing.CreateErrorOutputSocket = true;
                Surface.Link(failing, onError, 1);

                surface.Run();
                Assert.Equal(RunResult.SucceededTrue, onError.RunResult);
                // The failure follows only the error output, so the normal successor still does
                // not run.
                Assert.Equal(RunResult.None, next.RunResult);
            }
        }

        [Fact]
        public void SaveAndLoadKeepTasksConnectionsAndVariables()
        {
            string file = Path.GetTempFileName();
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                ((SleepTask)sleep.TaskImplementation).SleepTime = 20;
                // The expression is stored apart from the value: after the reload SleepTime is
                // still 20, not 25.
                Surface.Express(sleep, "SleepTime", "20 + 5");
                Surface.Link(surface.Start, sleep);
                surface.Program.ProgramSnippet.AddVariable(new Variable("Kept", "String", VariableScope.Local, "yes"));
                surface.DesignSurface.SaveProgram(file);

                // Loading replaces the program in the same surface, so the checks below read
                // surface.Program again.
                surface.DesignSurface.LoadProgram(file);

                TaskCore loaded = surface.Program.ProgramSnippet.Tasks.Single(t => t.TaskImplementation is SleepTask);
                Assert.Equal(20, ((SleepTask)loaded.TaskImplementation).SleepTime);
                Assert.Equal("SleepTime = 20 + 5", loaded.Expressions.Single().ToString());
                // The link from Start must lead to the reloaded task instance, not to a separate
                // copy.
                Assert.Same(loaded, surface.Start.Outputs[0].Connections[0].Input.Parent);
                Assert.Equal("yes", surface.Program.ProgramSnippet.GetVariables(VariableScopes.Local)["Kept"].Value);
            }
            File.Delete(file);
        }

        [Fact]
        public void LoadRefusesAFileThatHoldsTypesNoProgramIsMadeOf()
        {
            string file = Path.GetTempFileName();
            using (FileStream stream = File.OpenWrite(file))
            {
                // A valid serialized stream whose root type is FileInfo, which no program is made
                // of.
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new FileInfo(file));
            }
            using (Surface surface = new Surface())
            {
                string message = null;
                // Any form shown during the load is taken as the error box; its private string
                // fields are joined with "|" so the message can be searched, and then the box is
                // closed.
                Ui.Answer<Form>(box =>
                {
                    message = string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(box)));
                    box.Close();
                });

                // The load both shows the message and throws, so the caller sees the failure.
                Assert.Throws<System.Runtime.Serialization.SerializationException>(() => surface.DesignSurface.LoadProgram(file));
                Assert.Contains("System.IO.FileInfo' is not part of a program", message);
            }
            File.Delete(file);
        }

        [Fact]
        public void UndoAndRedoAPropertyChange()
        {
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                ((SleepTask)sleep.TaskImplementation).SleepTime = 70;

                surface.DesignSurface.Undo();
                // Undo restores the 1000 that SleepTime held when the task was dropped.
                Assert.Equal(1000, ((SleepTask)sleep.TaskImplementation).SleepTime);

                surface.DesignSurface.Redo();
                Assert.Equal(70, ((SleepTask)sleep.TaskImplementation).SleepTime);
            }
        }

        [Fact]
        public void WaitForAllInputsRunsOnceAndProceedAfterEachInputRunsPerInput()
        {
            using (Surface surface = new Surface())
            {
                TaskCore left = surface.Drop(typeof(SleepTask));
                TaskCore right = surface.Drop(typeof(SleepTask));
                TaskCore joined = surface.Drop(typeof(SleepTask));
                ((SleepTask)right.TaskImplementation).SleepTime = 300;
                Surface.Link(surface.Start, left);
                Surface.Link(surface.Start, right);
                Surface.Link(left, joined);
                Surface.Link(right, joined);

                surface.Run();
                Assert.Equal(1, surface.Program.RuntimeLog.Count(entry => entry.TaskName.EndsWith("(" + joined.ID + ")")));

                joined.InputConnectionsBehavior = InputConnectionsBehavior.ProceedAfterEachInput;
                surface.Run();
                // A count of 2 rather than 1 + 2 = 3 shows that the log holds only the latest run.
                Assert.Equal(2, surface.Program.RuntimeLog.Count(entry => entry.TaskName.EndsWith("(" + joined.ID + ")")));
            }
        }

        [Fact]
        public void UndoAndRedoAnAddAndAMove()
        {
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                // LocationUnzoomed does not depend on the zoom, so moves compare in plain units.
                float left = sleep.LocationUnzoomed.X;
                Surface.Drag(sleep, 40, 0);
                Assert.Equal(left + 40, sleep.LocationUnzoomed.X);

                surface.DesignSurface.Undo();
                Assert.Equal(left, sleep.LocationUnzoomed.X);
                surface.DesignSurface.Redo();
                Assert.Equal(left + 40, sleep.LocationUnzoomed.X);

                // Undo goes back in reverse order: first the move, then the drop itself.
                surface.DesignSurface.Undo();
                surface.DesignSurface.Undo();
                Assert.DoesNotContain(sleep, surface.Program.ProgramSnippet.Tasks);
                surface.DesignSurface.Redo();
                Assert.Contains(sleep, surface.Program.ProgramSnippet.Tasks);
            }
        }

        [Fact]
        public void CopyCutAndPaste()
        {
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                ((SleepTask)sleep.TaskImplementation).SleepTime = 30;
                // Copy and Cut act on the selected tasks.
                sleep.Control.Selected = true;

                surface.DesignSurface.Copy();
                surface.DesignSurface.Paste();
                TaskCore copy = surface.Program.ProgramSnippet.Tasks.Single(t => t.TaskImplementation is SleepTask && t != sleep);
                Assert.Equal(30, ((SleepTask)copy.TaskImplementation).SleepTime);
                // The pasted task is given its own ID.
                Assert.NotEqual(sleep.ID, copy.ID);

                surface.DesignSurface.Cut();
                // Cut removes one of the two tasks, going from 2 to 1; pasting again brings the
                // count back to 2.
                Assert.Equal(1, surface.Program.ProgramSnippet.Tasks.Count(t => t.TaskImplementation is SleepTask));
                surface.DesignSurface.Paste();
                Assert.Equal(2, surface.Program.ProgramSnippet.Tasks.Count(t => t.TaskImplementation is SleepTask));
            }
        }

        [Fact]
        public void APastedContainerRecordsTheUndoOfItsTasksInTheProgram()
        {
            using (Surface surface = new Surface())
            {
                TaskCore loop = surface.Drop(typeof(ForTask));
                // Double-clicking opens the loop's child snippet, so the next drop lands inside
                // the loop.
                Surface.DoubleClick(loop);
                surface.Drop(typeof(SleepTask));
                // Back at the top so that the loop itself can be selected and copied.
                surface.DesignSurface.NavigateToTopMostSnippet();
                loop.Control.Selected = true;
                surface.DesignSurface.Copy();
                surface.DesignSurface.Paste();

                ContainerTaskCore pasted = (ContainerTaskCore)surface.Program.ProgramSnippet.Tasks.Single(t => t is ContainerTaskCore && t != loop);
                SleepTask inner = (SleepTask)((TaskCore)pasted.ChildSnippet.Tasks.Single(t => t.TaskImplementation is SleepTask)).TaskImplementation;
                // The task inside the pasted copy records its change in the program's undo
                // history, so Undo brings SleepTime back to 1000.
                inner.SleepTime = 70;
                surface.DesignSurface.Undo();

                Assert.Equal(1000, inner.SleepTime);
            }
        }

        [Fact]
        public void RenamingAUserFunctionMayKeepItsOwnNameButNotAnothers()
        {
            using (Surface surface = new Surface())
            {
                surface.Program.AddFunction("Twice", null);
                surface.Program.AddFunction("Other", null);
                Func<string, string> rename = (name) =>
                {
                    string refused = null;
                    // The answer is registered before the edit call that shows the dialog.
                    PressOk<EditUserFunctionForm>(form => form.FunctionName = name, "uxFunctionName", message => refused = message);
                    surface.DesignSurface.EditUserDefinedFunction(surface.Program.UserFunctions.First().Name);
                    return refused;
                };

                // A rename that only changes the case of the function's own name is accepted.
                Assert.Null(rename("TWICE"));
                Assert.Equal("TWICE", surface.Program.UserFunctions.First().Name);
                // "other" differs from "Other" only in case and is still refused, so names are
                // compared without regard to case.
                Assert.Contains("matches another function's name", rename("other"));
                Assert.Equal("TWICE", surface.Program.UserFunctions.First().Name);
            }
        }

        [Fact]
        public void StoppingARunFromATaskBeforeItsChainStartsEndsTheRun()
        {
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                ((SleepTask)sleep.TaskImplementation).SleepTime = 0;
                Surface.Link(surface.Start, sleep);
                surface.Run();

                // The run's reset waits on this thread to show the task's result, so the stop
                // comes before the run starts the task.
                surface.Program.RunFromTask(sleep);
                surface.Program.Stop();
                // The UI loop keeps running for a second so a late start of the task would show up
                // before the asserts.
                DateTime settled = DateTime.Now.AddSeconds(1);
                Ui.WaitFor(() => DateTime.Now > settled);

                Assert.False(surface.Program.IsRunning);
                Assert.Equal(RunResult.None, sleep.RunResult);
            }
        }

        [Fact]
        public void APropertiesPaneThatWasClosedLeavesTheSelectedTasksToRun()
        {
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                ((SleepTask)sleep.TaskImplementation).SleepTime = 0;
                Surface.Link(surface.Start, sleep);
                DesignProperties properties = new DesignProperties { ReferencedDesignSurface = surface.DesignSurface };
                surface.DesignSurface.Parent.Controls.Add(properties);
                surface.DesignSurface.SelectAll();
                Assert.Contains(sleep, ((PropertyGrid)properties.Controls[0]).SelectedObjects);

                // With the pane disposed, the run must still go ahead with the tasks that were
                // selected.
                properties.Dispose();
                surface.Run();

                Assert.Equal(RunResult.SucceededTrue, sleep.RunResult);
            }
        }

        [Fact]
        public void AWrappedPropertyIsResetThroughItsDescriptor()
        {
            Panel panel = new Panel { BackColor = Color.Red };
            // The wrapper has to pass CanResetValue and ResetValue to the wrapped descriptor, or
            // Reset would leave BackColor red.
            PropertyDescriptor backColor = new DynamicPropertyDescriptor(TypeDescriptor.GetProperties(panel)["BackColor"]);

            Assert.True(backColor.CanResetValue(panel));
            backColor.ResetValue(panel);

            Assert.NotEqual(Color.Red, panel.BackColor);
        }

        [Fact]
        public void VariablesPaneRefusesAVariableWithNoKnownTypeAndRemovesAHigherLevelVariableInOneUndoStep()
        {
            using (Surface surface = new Surface())
            {
                Variables pane = new Variables(surface.DesignSurface);
                surface.DesignSurface.Parent.Controls.Add(pane);
                Func<string, ToolStripButton> button = name => (ToolStripButton)((ToolStrip)pane.Controls.Find("uxToolStrip", true).Single()).Items[name];
                DataGridView grid = (DataGridView)pane.Controls.Find("uxDataGridView", true).Single();
                // A type the data type list does not hold leaves the list empty.
                surface.Program.ProgramSnippet.AddVariable(new Variable("Count", "System.Int32", VariableScope.Local, 1));
                grid.Rows.Cast<DataGridViewRow>().Single(row => ((Variable)row.DataBoundItem).Name == "Count").Selected = true;
                string refused = null;
                // The fill does nothing, so OK is pressed with no type chosen.
                PressOk<EditVariableForm>(form => { }, "uxValue", message => refused = message);
                button("uxEditVariable").PerformClick();
                // The message quotes the empty type name.
                Assert.Equal("Could not find the type ''.", refused);

                TaskCore loop = surface.Drop(typeof(ForTask));
                // Inside the loop, Count is a higher-level variable, and deleting it there removes
                // it from the top snippet.
                Surface.DoubleClick(loop);
                grid.Rows.Cast<DataGridViewRow>().Single(row => ((Variable)row.DataBoundItem).Name == "Count").Selected = true;
                button("uxDeleteVariable").PerformClick();
                // A missing name gives null from the variables indexer.
                Assert.Null(surface.Program.ProgramSnippet.GetVariables(VariableScopes.All)["Count"]);

                // One undo puts Count back as a local of the top snippet and does not add a copy
                // to the loop's child snippet.
                surface.DesignSurface.Undo();
                Assert.NotNull(surface.Program.ProgramSnippet.GetVariables(VariableScopes.Local)["Count"]);
                Assert.Null(((ContainerTaskCore)loop).ChildSnippet.GetVariables(VariableScopes.Local)["Count"]);
            }
        }

        [Fact]
        public void UserFunctionFromSelectedTasksRunsAndSurvivesSaveAndLoad()
        {
            string file = Path.GetTempFileName();
            using (Surface surface = new Surface())
            {
                TaskCore first = surface.Drop(typeof(SleepTask));
                TaskCore second = surface.Drop(typeof(SleepTask));
                Surface.Link(surface.Start, first);
                Surface.Link(first, second);
                first.Control.Selected = true;
                second.Control.Selected = true;

                // The dialog answer is registered before the menu click that opens the dialog.
                Ui.Answer<EditUserFunctionForm>(form =>
                {
                    form.FunctionName = "Twice";
                    form.DialogResult = DialogResult.OK;
                });
                ToolStripMenuItem create = (ToolStripMenuItem)typeof(TaskControl).GetField("uxCreateFunctionFromSelectedToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(first.Control);
                create.PerformClick();

                TaskCore call = surface.Program.ProgramSnippet.Tasks.Single(t => t is UserFunctionTask);
                // The call task takes the place of the selected tasks, with Start now leading to
                // it.
                Assert.Same(call, surface.Start.Outputs[0].Connections[0].Input.Parent);
                surface.Run();
                Assert.Equal(RunResult.SucceededTrue, call.RunResult);
                Assert.Equal(RunResult.SucceededTrue, second.RunResult);

                surface.DesignSurface.SaveProgram(file);
                surface.DesignSurface.LoadProgram(file);
                Assert.Equal("Twice", surface.Program.UserFunctions.Single().Name);
                UserFunctionTask loaded = (UserFunctionTask)surface.Program.ProgramSnippet.Tasks.Single(t => t is UserFunctionTask);
                surface.Run();
                // After the reload, both sleeps inside the function run again: 2 succeeded tasks.
                Assert.Equal(2, loaded.ChildSnippet.Tasks.Count(t => t.TaskImplementation is SleepTask && t.RunResult == RunResult.SucceededTrue));
            }
            File.Delete(file);
        }

        [Fact]
        public void VariablesOfEveryScopeAreSeenByTheTasks()
        {
            // Set for this process, so an expression can read it by name.
            Environment.SetEnvironmentVariable("StudioTestEnvironment", "env");
            using (Surface surface = new Surface())
            {
                // The name=value argument becomes the variable "who" with the value "World".
                surface.DesignSurface.CommandlineArguments = new[] { "who=World" };
                surface.Program.ProgramSnippet.AddVariable(new Variable("Greeting", "String", VariableScope.Local, "Hello"));
                TaskCore loop = surface.Drop(typeof(ForTask));
                ForTask forTask = (ForTask)loop.TaskImplementation;
                forTask.LoopVariable = "i";
                forTask.InitializeValue = "0";
                // The loop runs once, for i = 0 only.
                forTask.ConditionExpression = "i < 1";
                forTask.LoopValueExpression = "i + 1";
                Surface.Link(surface.Start, loop);
                Surface.DoubleClick(loop);
                TaskCore setter = surface.Drop(typeof(VariableTask));
                Surface.Link((TaskCore)((ContainerTaskCore)loop).ChildSnippet.StartTasks[0], setter);
                ((VariableTask)setter.TaskImplementation).Variables.Add(new VariableInfo { VariableName = "Greeting", Expression = "Greeting + \" \" + who + \" \" + StudioTestEnvironment" });

                surface.Run();

                Assert.Equal(RunResult.SucceededTrue, setter.RunResult);
                // "Hello" + " " + "World" + " " + "env" gives "Hello World env".
                Assert.Equal("Hello World env", surface.Program.ProgramSnippet.GetVariables(VariableScopes.Local)["Greeting"].Value);
                // Seen from inside the loop, the top snippet's variable has the HigherLevel scope.
                Assert.Equal(VariableScope.HigherLevel, setter.GetVariables(VariableScopes.HigherLevel)["Greeting"].VariableScope);

                // Saved right after the loop has seen the top snippet's variable as a higher one.
                string file = Path.GetTempFileName();
                surface.DesignSurface.SaveProgram(file);
                surface.DesignSurface.LoadProgram(file);
                File.Delete(file);
                // The save must keep the variable local to the top snippet even though the loop
                // has just seen it as higher-level.
                Assert.NotNull(surface.Program.ProgramSnippet.GetVariables(VariableScopes.Local)["Greeting"]);
            }
        }

        [Fact]
        public void NavigationGoesIntoAContainerAndBackOut()
        {
            using (Surface surface = new Surface())
            {
                TaskCore loop = surface.Drop(typeof(ForTask));
                surface.DesignSurface.CenterView();
                // Two seconds after CenterView before the double-click is sent to the task.
                DateTime held = DateTime.Now.AddSeconds(2);
                Ui.WaitFor(() => DateTime.Now > held);

                Surface.DoubleClick(loop);
                Assert.Same(((ContainerTaskCore)loop).ChildSnippet, surface.DesignSurface.ProgramSnippet);

                surface.DesignSurface.NavigateBackward();
                Assert.Same(surface.Program.ProgramSnippet, surface.DesignSurface.ProgramSnippet);
                surface.DesignSurface.NavigateForward();
                Assert.Same(((ContainerTaskCore)loop).ChildSnippet, surface.DesignSurface.ProgramSnippet);
                surface.DesignSurface.NavigateToTopMostSnippet();
                Assert.Same(surface.Program.ProgramSnippet, surface.DesignSurface.ProgramSnippet);
            }
        }

        [Fact]
        public void DeletingCuttingUndoingAndRedoingLinkedTasksKeepTheirLines()
        {
            using (Surface surface = new Surface())
            {
                TaskCore first = surface.Drop(typeof(SleepTask));
                TaskCore second = surface.Drop(typeof(SleepTask));
                Surface.Link(surface.Start, first);
                Surface.Link(first, second);
                // Counts the connection controls drawn on the surface that is shown.
                Func<int> lines = () => surface.DesignSurface.ContainedDesignSurface.ConnectionControls.Cast<object>().Count();
                Assert.Equal(2, lines());

                first.Control.Selected = true;
                surface.DesignSurface.Delete();
                // Deleting the first task removes both of its lines, from 2 to 0.
                Assert.Equal(0, lines());
                Assert.Empty(surface.Start.Outputs[0].Connections);

                surface.DesignSurface.Undo();
                Assert.Equal(2, lines());
                surface.DesignSurface.Redo();
                Assert.Equal(0, lines());
                Assert.DoesNotContain(first, surface.Program.ProgramSnippet.Tasks);
                surface.DesignSurface.Undo();
                Assert.Equal(2, lines());
                Assert.Same(first, surface.Start.Outputs[0].Connections.Single().Input.Parent);
                Assert.Same(second, first.Outputs[0].Connections.Single().Input.Parent);
                first.Control.Selected = false;
                second.Control.Selected = true;
                surface.DesignSurface.Cut();
                // Cutting the second task removes only the line from first to second, from 2 to 1.
                Assert.Equal(1, lines());
                surface.DesignSurface.Undo();
                Assert.Equal(2, lines());
            }
        }

        [Fact]
        public void UndoOfUnchainBringsBackEveryLinkAndRedoTakesThemAgain()
        {
            using (Surface surface = new Surface())
            {
                TaskCore first = surface.Drop(typeof(SleepTask));
                TaskCore second = surface.Drop(typeof(SleepTask));
                TaskCore third = surface.Drop(typeof(SleepTask));
                Surface.Link(surface.Start, first);
                Surface.Link(first, second);
                Surface.Link(second, third);
                Func<int> lines = () => surface.DesignSurface.ContainedDesignSurface.ConnectionControls.Cast<object>().Count();
                // Counts the outgoing links of the three tasks that feed others: 3 when the chain
                // is whole.
                Func<int> links = () => new[] { surface.Start, first, second }.Sum(task => task.Outputs[0].Connections.Count);

                surface.DesignSurface.SelectAll();
                ContextMenuStrip menu = (ContextMenuStrip)typeof(TaskControl).GetField("uxContextMenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(first.Control);
                // The menu is shown so that its items act as they would on a user's click, and it
                // is closed afterward.
                menu.Show(first.Control, Point.Empty);
                menu.Items.Cast<ToolStripItem>().Single(item => item.Text == "Unchain Selected Tasks").PerformClick();
                menu.Close();
                Assert.Equal(0, links());
                Assert.Equal(0, lines());

                surface.DesignSurface.Undo();
                Assert.Equal(3, links());
                Assert.Equal(3, lines());
                surface.DesignSurface.Redo();
                Assert.Equal(0, links());
                Assert.Equal(0, lines());
            }
        }

        [Fact]
        public void PasteWithNothingCopiedDoesNothing()
        {
            using (Surface surface = new Surface())
            {
                Clipboard.Clear();

                surface.DesignSurface.Paste();

                // Only the Start task remains.
                Assert.Single(surface.Program.ProgramSnippet.Tasks);
            }
        }

        [Fact]
        public void ExpressionsEditorPicksAPropertyWithTheMouse()
        {
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                Ui.Answer<EditExpressionCollectionForm>(form =>
                {
                    DataGridView grid = (DataGridView)form.Controls.Find("uxGrid", true).Single();
                    Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
                    // The first click makes the cell current, the second opens its drop-down.
                    Ui.Click(grid, new Point(cell.Right - 5, cell.Top + 5));
                    Ui.Click(grid, new Point(cell.Right - 5, cell.Top + 5));
                    ComboBox property = (ComboBox)grid.EditingControl;
                    // "Duration (ms)" is the display name; the saved expression uses the property
                    // name SleepTime.
                    property.SelectedIndex = property.FindStringExact("Duration (ms)");
                    grid.EndEdit();
                    grid.Rows[0].Cells[1].Value = "20 + 5";
                    form.DialogResult = DialogResult.OK;
                });

                new GenericTasksTests.DropDownHost(sleep, "Expressions").Edit(sleep.Expressions);

                Assert.Equal("SleepTime = 20 + 5", sleep.Expressions.Single().ToString());
            }
        }

        [Fact]
        public void ARunAfterAClosedExpressionEditorAddsItsVariables()
        {
            using (Surface surface = new Surface())
            {
                TaskCore loop = surface.Drop(typeof(ForTask));
                ForTask forTask = (ForTask)loop.TaskImplementation;
                forTask.LoopVariable = "i";
                forTask.InitializeValue = "0";
                forTask.ConditionExpression = "i < 2";
                forTask.LoopValueExpression = "i + 1";
                Surface.Link(surface.Start, loop);
                // The editor is cancelled, and the later run must still find the loop variable.
                Ui.Answer<EditExpressionForm>(form => form.DialogResult = DialogResult.Cancel);
                new GenericTasksTests.DropDownHost(loop, "ConditionExpression").Edit(forTask.ConditionExpression);

                surface.Run();

                Assert.Equal(RunResult.SucceededTrue, loop.RunResult);
            }
        }

        [Fact]
        public void ATaskFrameHoldsItsNameAndKeepsItsSocketsApart()
        {
            using (Surface surface = new Surface())
            {
                TaskControl frame = surface.Drop(typeof(VariableTask)).Control;
                Label name = (Label)typeof(TaskControl).GetField("uxName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frame);

                // The input socket has to end above the name.
                Assert.True(frame.InputControls[0].Bottom <= name.Top, "the input socket covers the name");
                // The name takes one line of its font. Mono's PreferredHeight adds spacing below the text (DejaVu Sans
                // 8.25: a 13-pixel line, a preferred height of 17), which a socket may cover.
                Assert.True(name.Top + name.Font.Height <= frame.OutputControls[0].Top, "the output socket covers the name");
                // The output socket has to lie within the frame.
                Assert.True(frame.OutputControls[0].Bottom <= frame.Height, "the name is cut off");
            }
        }

        [Fact]
        public void AutoArrangePutsEachTaskBelowItsPredecessorsAndUndoPutsThemBack()
        {
            using (Surface surface = new Surface())
            {
                TaskCore first = surface.Drop(typeof(SleepTask));
                TaskCore second = surface.Drop(typeof(VariableTask));
                TaskCore branch = surface.Drop(typeof(VariableTask));
                // This link is made before Start links to the first task, so arranging cannot rely
                // on the order links were made in.
                Surface.Link(first, second);
                Surface.Link(surface.Start, first);
                Surface.Link(surface.Start, branch);
                // The positions before arranging are kept to compare after Undo.
                PointF[] scrambled = new[] { first, second, branch }.Select(task => task.LocationUnzoomed).ToArray();

                surface.DesignSurface.AutoArrange();

                Assert.True(first.Control.Top > surface.Start.Control.Bottom);
                Assert.True(branch.Control.Top > surface.Start.Control.Bottom);
                Assert.True(second.Control.Top > first.Control.Bottom);
                Assert.False(first.Control.Bounds.IntersectsWith(branch.Control.Bounds));
                foreach (ConnectionControl line in surface.DesignSurface.ContainedDesignSurface.ConnectionControls)
                {
                    TaskControl to = ((TaskCore)line.Connection.Input.Parent).Control;
                    // Each line has to end at its target's input socket in the socket's new place.
                    Assert.Equal(to.InputControls[0].InputPointOnDesignSurface, line.EndPointOnDesignSurface);
                }

                surface.DesignSurface.Undo();
                Assert.Equal(scrambled, new[] { first, second, branch }.Select(task => task.LocationUnzoomed).ToArray());
            }
        }

        [Fact]
        public void NavigationTreeListsADroppedContainerAtOnce()
        {
            // The tree exists before the drop, so it has to pick up the new container at once.
            using (Surface surface = new Surface())
            using (ContainerTree tree = new ContainerTree(surface.DesignSurface))
            {
                TaskCore loop = surface.Drop(typeof(ForTask));

                TreeView nodes = (TreeView)tree.Controls.Find("uxTreeView", true).Single();
                // Node 0 is the program's root; the loop is its only child.
                Assert.Equal("For (" + loop.ID + ")", nodes.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
            }
        }
    }
}
