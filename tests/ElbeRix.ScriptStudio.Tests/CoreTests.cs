using System.IO;
using System.Linq;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;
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
    }
}
