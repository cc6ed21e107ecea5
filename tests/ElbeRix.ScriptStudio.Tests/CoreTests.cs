using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Tasks.UserFunctions;
using ElbeRix.ScriptStudio.GenericTasks;
using Xunit;

namespace ElbeRix.ScriptStudio.Tests
{
    public class CoreTests
    {
        [Fact]
        public void FlowRunsInOrderFromStart()
        {
            using (Surface surface = new Surface())
            {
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
                Assert.Equal(RunResult.None, next.RunResult);

                TaskCore onError = surface.Drop(typeof(SleepTask));
                failing.StopOnError = false;
                failing.CreateErrorOutputSocket = true;
                Surface.Link(failing, onError, 1);

                surface.Run();
                Assert.Equal(RunResult.SucceededTrue, onError.RunResult);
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
                Surface.Link(surface.Start, sleep);
                surface.Program.ProgramSnippet.AddVariable(new Variable("Kept", "String", VariableScope.Local, "yes"));
                surface.DesignSurface.SaveProgram(file);

                surface.DesignSurface.LoadProgram(file);

                TaskCore loaded = surface.Program.ProgramSnippet.Tasks.Single(t => t.TaskImplementation is SleepTask);
                Assert.Equal(20, ((SleepTask)loaded.TaskImplementation).SleepTime);
                Assert.Same(loaded, surface.Start.Outputs[0].Connections[0].Input.Parent);
                Assert.Equal("yes", surface.Program.ProgramSnippet.GetVariables(VariableScopes.Local)["Kept"].Value);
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
                Assert.Equal(2, surface.Program.RuntimeLog.Count(entry => entry.TaskName.EndsWith("(" + joined.ID + ")")));
            }
        }

        [Fact]
        public void UndoAndRedoAnAddAndAMove()
        {
            using (Surface surface = new Surface())
            {
                TaskCore sleep = surface.Drop(typeof(SleepTask));
                float left = sleep.LocationUnzoomed.X;
                Surface.Drag(sleep, 40, 0);
                Assert.Equal(left + 40, sleep.LocationUnzoomed.X);

                surface.DesignSurface.Undo();
                Assert.Equal(left, sleep.LocationUnzoomed.X);
                surface.DesignSurface.Redo();
                Assert.Equal(left + 40, sleep.LocationUnzoomed.X);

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
                sleep.Control.Selected = true;

                surface.DesignSurface.Copy();
                surface.DesignSurface.Paste();
                TaskCore copy = surface.Program.ProgramSnippet.Tasks.Single(t => t.TaskImplementation is SleepTask && t != sleep);
                Assert.Equal(30, ((SleepTask)copy.TaskImplementation).SleepTime);
                Assert.NotEqual(sleep.ID, copy.ID);

                surface.DesignSurface.Cut();
                Assert.Equal(1, surface.Program.ProgramSnippet.Tasks.Count(t => t.TaskImplementation is SleepTask));
                surface.DesignSurface.Paste();
                Assert.Equal(2, surface.Program.ProgramSnippet.Tasks.Count(t => t.TaskImplementation is SleepTask));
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

                Ui.Answer<EditUserFunctionForm>(form =>
                {
                    form.FunctionName = "Twice";
                    form.DialogResult = DialogResult.OK;
                });
                ToolStripMenuItem create = (ToolStripMenuItem)typeof(TaskControl).GetField("uxCreateFunctionFromSelectedToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(first.Control);
                create.PerformClick();

                TaskCore call = surface.Program.ProgramSnippet.Tasks.Single(t => t is UserFunctionTask);
                Assert.Same(call, surface.Start.Outputs[0].Connections[0].Input.Parent);
                surface.Run();
                Assert.Equal(RunResult.SucceededTrue, call.RunResult);
                Assert.Equal(RunResult.SucceededTrue, second.RunResult);

                surface.DesignSurface.SaveProgram(file);
                surface.DesignSurface.LoadProgram(file);
                Assert.Equal("Twice", surface.Program.UserFunctions.Single().Name);
                UserFunctionTask loaded = (UserFunctionTask)surface.Program.ProgramSnippet.Tasks.Single(t => t is UserFunctionTask);
                surface.Run();
                Assert.Equal(2, loaded.ChildSnippet.Tasks.Count(t => t.TaskImplementation is SleepTask && t.RunResult == RunResult.SucceededTrue));
            }
            File.Delete(file);
        }

        [Fact]
        public void VariablesOfEveryScopeAreSeenByTheTasks()
        {
            Environment.SetEnvironmentVariable("StudioTestEnvironment", "env");
            using (Surface surface = new Surface())
            {
                surface.DesignSurface.CommandlineArguments = new[] { "who=World" };
                surface.Program.ProgramSnippet.AddVariable(new Variable("Greeting", "String", VariableScope.Local, "Hello"));
                TaskCore loop = surface.Drop(typeof(ForTask));
                ForTask forTask = (ForTask)loop.TaskImplementation;
                forTask.LoopVariable = "i";
                forTask.InitializeValue = "0";
                forTask.ConditionExpression = "i < 1";
                forTask.LoopValueExpression = "i + 1";
                Surface.Link(surface.Start, loop);
                Surface.DoubleClick(loop);
                TaskCore setter = surface.Drop(typeof(VariableTask));
                Surface.Link((TaskCore)((ContainerTaskCore)loop).ChildSnippet.StartTasks[0], setter);
                ((VariableTask)setter.TaskImplementation).Variables.Add(new VariableInfo { VariableName = "Greeting", Expression = "Greeting + \" \" + who + \" \" + StudioTestEnvironment" });

                surface.Run();

                Assert.Equal(RunResult.SucceededTrue, setter.RunResult);
                Assert.Equal(VariableScope.HigherLevel, setter.GetVariables(VariableScopes.HigherLevel)["Greeting"].VariableScope);
                Assert.Equal("Hello World env", surface.Program.ProgramSnippet.GetVariables(VariableScopes.Local)["Greeting"].Value);
            }
        }

        [Fact]
        public void NavigationGoesIntoAContainerAndBackOut()
        {
            using (Surface surface = new Surface())
            {
                TaskCore loop = surface.Drop(typeof(ForTask));
                surface.DesignSurface.CenterView();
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
    }
}
