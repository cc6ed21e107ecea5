/*
 * Tests that drive the generic script tasks end to end. Each test drops task types onto a Surface,
 * sets their properties through a lambda, and links them in a chain from Start or from a
 * container's child start. It then runs the program and checks RunResult, Exception, the program's
 * variables or files on disk. Modal dialogs that the tasks or property editors open are answered
 * by lambdas set up before the run. xUnit builds a new instance per test, so each test gets its
 * own surface and temp folder, and Dispose releases both. DropDownHost stands in for the property
 * grid so that UITypeEditors can be opened and fed picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.GenericTasks;
using ElbeRix.ScriptStudio.GenericTasks.Forms;
using ElbeRix.ScriptStudio.GenericTasks.Forms.UserInput;
using ElbeRix.ScriptStudio.GenericTasks.IO;
using ElbeRix.ProcessDesignStudio.GenericTasks;
using Microsoft.Win32;
using Xunit;

namespace ElbeRix.ScriptStudio.Tests
{
    /// <summary>
    /// Each task type dropped on a surface, linked from Start and run in a program.
    /// </summary>
    public class GenericTasksTests : IDisposable
    {
        /// <summary>
        /// One design surface per test instance; Dispose releases it after the test.
        /// </summary>
        private readonly Surface _surface = new Surface();
        /// <summary>
        /// A GUID-named folder under the temp path keeps each test's files apart from other tests
        /// and runs; the constructor creates it and Dispose deletes it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public GenericTasksTests()
        {
            Directory.CreateDirectory(this._folder);
        }

        public void Dispose()
        {
            this._surface.Dispose();
            // The recursive flag is needed because tests leave files and subfolders here, such as
            // "copy" and "moved"; a non-recursive delete of a non-empty folder throws.
            Directory.Delete(this._folder, true);
        }

        /// <summary>
        /// Drops a T, casts its TaskImplementation to T so the lambda can set typed properties,
        /// then links it after `after`, or after Start when that is null. Passing the previous task
        /// builds a chain; calls without `after` each hang directly off Start.
        /// </summary>
        private TaskCore Add<T>(Action<T> configure, TaskCore after = null)
        {
            TaskCore task = this._surface.Drop(typeof(T));
            // If the dropped task's implementation is not a T, this cast throws
            // InvalidCastException before any link is made.
            configure((T)task.TaskImplementation);
            Surface.Link(after ?? this._surface.Start, task);
            return task;
        }

        private void Local(string name, object value)
        {
            // Declares a local variable typed by the value's runtime type, so "42" is declared as
            // System.String and 0 as System.Int32. A null value throws NullReferenceException at
            // GetType.
            this._surface.Program.ProgramSnippet.AddVariable(new Variable(name, value.GetType().FullName, VariableScope.Local, value));
        }

        /// <summary>
        /// Opens the container and adds a task to its child snippet, linked from the snippet's start.
        /// </summary>
        private TaskCore AddInside<T>(TaskCore container, Action<T> configure)
        {
            // The container is double-clicked as a user would before its child snippet is used.
            // The new task is then linked from the first of that snippet's start tasks. A task
            // that is not a ContainerTaskCore fails the cast.
            Surface.DoubleClick(container);
            return this.Add(configure, (TaskCore)((ContainerTaskCore)container).ChildSnippet.StartTasks[0]);
        }

        /// <summary>
        /// Gives the task's property an expression in its Expressions editor, opened as the grid
        /// opens it, and answers OK; returns the message the editor showed, or null.
        /// </summary>
        private static string Express(TaskCore task, string property, string expression)
        {
            // Stays null when the editor accepts the expression, which is what callers assert with
            // Assert.Null.
            string message = null;
            // The box lambda only takes a form titled "Edit Expression" while this flag is true.
            // It is cleared once Edit returns so that a later box with that title is not taken by
            // this call.
            bool editing = true;
            Ui.Answer<EditExpressionCollectionForm>(form =>
            {
                // A refused expression keeps the editor open behind its message; it is then cancelled.
                Ui.Answer<Form>(box =>
                {
                    // Every private string instance field of the message box is joined with bars,
                    // so callers can search the text with Contains without knowing which field
                    // holds it. For example, two fields "A" and "B" give "A|B".
                    message = string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(box)));
                    // The editor is still open behind the refused expression, so before the box
                    // closes a further answer sets the editor's result to Cancel; the refused row
                    // is then not kept.
                    Ui.Answer<EditExpressionCollectionForm>(editor => editor.DialogResult = DialogResult.Cancel);
                    box.Close();
                }, box => editing && box.Text == "Edit Expression");
                ((DataGridView)form.Controls.Find("uxGrid", true).Single()).Rows.Add(property, expression);
                form.DialogResult = DialogResult.OK;
            });
            // Opens the Expressions property's own editor through DropDownHost. The return value
            // is not used; callers check task.Expressions or the program run afterwards.
            new DropDownHost(task, "Expressions").Edit(task.Expressions);
            editing = false;
            return message;
        }

        private static VariableInfo Set(string name, string expression)
        {
            // Builds one row for a VariableTask: the variable to set and the expression that gives
            // its new value.
            return new VariableInfo { VariableName = name, Expression = expression };
        }

        private string Write(string name, string text)
        {
            // The file lands in the test folder and is overwritten if present; the full path is
            // returned for task properties and asserts.
            string file = Path.Combine(this._folder, name);
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void CreateFileCollectionListsTheMatchingFiles()
        {
            // Only a.txt should match "*.txt"; b.log is there to show the pattern filters.
            this.Write("a.txt", "");
            this.Write("b.log", "");
            this.Add<CreateFileCollectionTask>(t =>
            {
                t.CollectionObject = new FileSystemUtility(this._folder, "*.txt", false);
                t.VariableName = "Files";
            });

            this._surface.Run();

            // The collection holds full paths, not bare file names.
            Assert.Equal(new[] { Path.Combine(this._folder, "a.txt") }, (List<string>)this._surface.Variable("Files"));
        }

        [Fact]
        public void EditTextMatchesWithWildcards()
        {
            // The question marks each stand for one character while the dot is literal. "v1.2" and
            // "v3.4" match, but "v5x6" does not, because "x" sits where the dot is needed.
            this.Add<EditTextTask>(t =>
            {
                t.SourceText = "v1.2 and v3.4, not v5x6";
                t.MatchPattern = "v?.?";
                t.MatchCountType = MatchCountType.All;
                t.ResultVariable = "Versions";
            });
            // A bar is plain text, and a star also stands for no character at all.
            this.Add<EditTextTask>(t =>
            {
                // This second task is also linked straight from Start, so both run in one program.
                t.SourceText = "x|y";
                t.MatchPattern = "x|*y";
                t.MatchCountType = MatchCountType.First;
                t.ResultVariable = "Bar";
            });

            this._surface.Run();

            // With All the result is a string array of matches; with First it is a single string.
            Assert.Equal(new[] { "v1.2", "v3.4" }, (string[])this._surface.Variable("Versions"));
            Assert.Equal("x|y", this._surface.Variable("Bar"));
        }

        [Fact]
        public void ConvertTypeConvertsAVariable()
        {
            this.Local("Text", "42");
            this.Add<ConvertTypeTask>(t =>
            {
                t.ConvertVariable = "Text";
                t.ConversionType = "System.Int32";
                t.ResultingVariable = "Number";
            });

            this._surface.Run();

            // The converted value comes back boxed as an Int32, so it compares equal to the int
            // literal 42.
            Assert.Equal(42, this._surface.Variable("Number"));
        }

        [Fact]
        public void EmailIsDeliveredToTheMailServer()
        {
            // The SMTP server listens on a free local port; its standard output is redirected so
            // the delivered message it prints can be read after the run.
            int port = TestServer.FreePort();
            using (Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + port) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Polls until a TCP connection succeeds, so the email task does not run before the
                // server is listening.
                Ui.WaitFor(() => { try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); return true; } catch (Exception) { return false; } });
                TaskCore email = this.Add<EmailTask>(t =>
                {
                    t.Host = "127.0.0.1";
                    t.Port = port;
                    t.From = "studio@example.org";
                    // Two recipients separated by a semicolon; the assert on bob's address shows
                    // that the second one is delivered too.
                    t.To = "ada@example.org;bob@example.org";
                    t.Subject = "Build done";
                    t.Message = "All green.";
                });

                this._surface.Run();
                // The server is killed before its output is read; while it runs, its stdout stays
                // open and ReadToEnd would block.
                server.Kill();

                Assert.Equal(RunResult.SucceededTrue, email.RunResult);
                string received = server.StandardOutput.ReadToEnd();
                Assert.Contains("Subject: Build done", received);
                Assert.Contains("bob@example.org", received);
            }
        }

        [Fact]
        public void FileSystemBrowserSetsTheChosenFile()
        {
            string file = this.Write("chosen.txt", "");
            this.Add<FileSystemBrowserTask>(t =>
            {
                t.FileSystemBrowserType = FileSystemBrowserType.OpenFile;
                // The dialog starts at an existing file, so accepting it returns that path.
                t.DefaultPath = file;
                t.ResultVariable = "Chosen";
                t.DialogResultVariable = "Answer";
            });
            // The answer clicks the dialog's accept button, taking the default path with an OK
            // result.
            Ui.Answer<Form>(form => form.AcceptButton.PerformClick());

            this._surface.Run();

            Assert.Equal(DialogResult.OK, this._surface.Variable("Answer"));
            Assert.Equal(file, this._surface.Variable("Chosen"));

            // A result variable that cannot be made fails the task.
            TaskCore browser = this._surface.Program.ProgramSnippet.Tasks.Single(t => t.TaskImplementation is FileSystemBrowserTask);
            ((FileSystemBrowserTask)browser.TaskImplementation).ResultVariable = "Chosen File";
            // The second run opens the dialog again and needs its own answer; this time the result
            // variable name contains a space.
            Ui.Answer<Form>(form => form.AcceptButton.PerformClick());

            this._surface.Run();

            Assert.Equal(RunResult.Failed, browser.RunResult);
        }

        [Fact]
        public void FileSystemCopiesTheMatchingFiles()
        {
            this.Write("a.txt", "a");
            this.Write("b.log", "b");
            // The destination lies inside the source folder. Copying "*.txt" takes a.txt only; the
            // "copy" folder is not a file and is not matched.
            string destination = Directory.CreateDirectory(Path.Combine(this._folder, "copy")).FullName;
            this.Add<FileSystemTask>(t =>
            {
                t.Operation = FileSystemOperation.CopyFiles;
                t.SourceFolder = this._folder;
                t.DestinationFolder = destination;
                t.FileSearchPattern = "*.txt";
            });

            this._surface.Run();

            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(destination).Select(Path.GetFileName));

            // Moving a folder takes the matching files and leaves the others where they are.
            string moved = Directory.CreateDirectory(Path.Combine(this._folder, "moved")).FullName;
            // Removing the copy task keeps the second run from copying again, so only the move
            // takes effect.
            this._surface.Program.ProgramSnippet.Tasks.Single(t => t.TaskImplementation is FileSystemTask).Delete();
            this.Add<FileSystemTask>(t =>
            {
                t.Operation = FileSystemOperation.MoveFolder;
                t.SourceFolder = destination;
                t.DestinationFolder = moved;
                t.FileSearchPattern = "*.log";
            });
            // The destination now holds a.txt from the copy and c.log written here.
            File.WriteAllText(Path.Combine(destination, "c.log"), "c");

            this._surface.Run();

            // The moved folder keeps its name "copy" under the target and carries only c.log,
            // which matches "*.log"; a.txt stays behind in the source.
            Assert.Equal(new[] { "c.log" }, Directory.GetFiles(Path.Combine(moved, "copy")).Select(Path.GetFileName));
            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(destination).Select(Path.GetFileName));
        }

        [Fact]
        public void ForEachRunsItsChildrenForEveryItem()
        {
            this.Local("Words", new[] { "a", "b", "c" });
            // Joined starts as an empty string, so the child's + concatenates text.
            this.Local("Joined", "");
            TaskCore loop = this.Add<ForEachTask>(t =>
            {
                t.CollectionType = CollectionType.IEnumerableObject;
                t.LoopVariableName = "Word";
            });
            // Null means the editor accepted "Words" as the loop's Collection expression.
            Assert.Null(Express(loop, "Collection", "Words"));
            // Undo removes the expression and Redo restores it, showing that the accepted edit is
            // one undoable step.
            this._surface.DesignSurface.Undo();
            Assert.Empty(loop.Expressions);
            this._surface.DesignSurface.Redo();
            // Each pass appends the current item: "" gives "a", then "ab", then "abc".
            this.AddInside<VariableTask>(loop, t => t.Variables.Add(Set("Joined", "Joined + Word")));

            this._surface.Run();

            Assert.Equal("abc", this._surface.Variable("Joined"));
        }

        [Fact]
        public void ForEachRunsItsChildrenForEveryRowAndKeepsADeclaredLoopVariable()
        {
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("a");
            table.Rows.Add("b");
            this.Local("Table", table);
            // Row is declared before the loop with the same name as the loop variable; the last
            // assert checks it still holds a value after the run.
            this.Local("Row", "");
            this.Local("Joined", "");
            TaskCore loop = this.Add<ForEachTask>(t =>
            {
                t.CollectionType = CollectionType.DataTable;
                t.LoopVariableName = "Row";
            });
            Assert.Null(Express(loop, "Collection", "Table"));
            // Name refers to the column of the current row, so the passes give "" + "a" = "a",
            // then "a" + "b" = "ab".
            this.AddInside<VariableTask>(loop, t => t.Variables.Add(Set("Joined", "Joined + Name")));

            this._surface.Run();

            Assert.Equal("ab", this._surface.Variable("Joined"));
            Assert.NotNull(this._surface.Variable("Row"));
        }

        [Fact]
        public void ForRunsItsChildrenWhileTheConditionHolds()
        {
            this.Local("Count", 0);
            TaskCore loop = this.Add<ForTask>(t =>
            {
                t.LoopVariable = "i";
                t.InitializeValue = "0";
                t.ConditionExpression = "i < 3";
                // i takes 0, 1 and 2 while i < 3 holds, so the child runs three times and Count
                // goes from 0 to 3.
                t.LoopValueExpression = "i + 1";
            });
            this.AddInside<VariableTask>(loop, t => t.Variables.Add(Set("Count", "Count + 1")));

            this._surface.Run();

            Assert.Equal(3, this._surface.Variable("Count"));
        }

        [Fact]
        public void WhileRunsItsChildrenUntilTheConditionFails()
        {
            this.Local("Count", 0);
            // Count values 0 through 3 pass "Count < 4", giving four passes; the loop stops when
            // Count reaches 4.
            TaskCore loop = this.Add<WhileTask>(t => t.ConditionExpression = "Count < 4");
            this.AddInside<VariableTask>(loop, t => t.Variables.Add(Set("Count", "Count + 1")));

            this._surface.Run();

            Assert.Equal(4, this._surface.Variable("Count"));
        }

        [Fact]
        public void GaugeShowsTheValueOfItsExpression()
        {
            this.Local("Level", 21);
            TaskCore gauge = this.Add<GaugeTask>(t => t.MaxValue = 100);
            // The Value property gets an expression over the local: 21 * 2 = 42. Both the task's
            // Value and the GaugeControl inside the task's control must show 42.
            Surface.Express(gauge, "Value", "Level * 2");

            this._surface.Run();

            Assert.Equal(42, ((GaugeTask)gauge.TaskImplementation).Value);
            Assert.Equal(42, gauge.Control.Controls.OfType<GaugeControl>().Single().Value);
        }

        [Fact]
        public void IfThenElseTakesTheOutputOfItsCondition()
        {
            this.Local("Level", 5);
            TaskCore branch = this.Add<IfThenElseTask>(t => t.IfCondition = "Level > 3");
            // `then` is linked from the branch's default output; `otherwise` is linked from output
            // 1 below.
            TaskCore then = this.Add<SleepTask>(t => t.SleepTime = 0, branch);
            TaskCore otherwise = this._surface.Drop(typeof(SleepTask));
            Surface.Link(branch, otherwise, 1);

            this._surface.Run();
            Assert.Equal(RunResult.SucceededTrue, then.RunResult);
            Assert.Equal(RunResult.None, otherwise.RunResult);

            ((IfThenElseTask)branch.TaskImplementation).IfCondition = "Level > 7";
            this._surface.Run();
            Assert.Equal(RunResult.SucceededFalse, branch.RunResult);
            Assert.Equal(RunResult.None, then.RunResult);
            Assert.Equal(RunResult.SucceededTrue, otherwise.RunResult);
        }

        [Fact]
        public void SwitchTakesTheOutputOfTheMatchingCaseOrTheDefault()
        {
            this.Local("Letter", "b");
            // Cases "a" and "b" map to outputs 0 and 1, and the asserts show the default on output
            // 2. Letter is "b", so output 1 runs.
            TaskCore choice = this.Add<SwitchTask>(t =>
            {
                t.Cases.Add("a");
                t.Cases.Add("b");
                t.SwitchExpression = "Letter";
            });
            TaskCore[] targets = new TaskCore[3];
            for (int output = 0; output < 3; output++)
            {
                targets[output] = this._surface.Drop(typeof(SleepTask));
                Surface.Link(choice, targets[output], output);
            }

            this._surface.Run();
            Assert.Equal(new[] { RunResult.None, RunResult.SucceededTrue, RunResult.None }, targets.Select(t => t.RunResult).ToArray());

            ((SwitchTask)choice.TaskImplementation).SwitchExpression = "\"z\"";
            this._surface.Run();
            Assert.Equal(new[] { RunResult.None, RunResult.None, RunResult.SucceededTrue }, targets.Select(t => t.RunResult).ToArray());
        }

        [Fact]
        public void StartProcessWaitForProcessExitAndKillProcessActOnARealProcess()
        {
            // The chain starts a short sleep without waiting, waits up to 5000 ms for it, starts a
            // 60-second sleep, kills that, and finally starts a 2-second sleep with a 200 ms wait
            // limit.
            TaskCore quick = this.Add<StartProcessTask>(t =>
            {
                t.Filename = "sleep";
                t.Arguments = "0.3";
                t.WaitForExit = false;
                t.ResultingProcessVariable = "Quick";
            });
            TaskCore wait = this.Add<WaitForProcessExitTask>(t =>
            {
                t.Process = "Quick";
                t.Timeout = 5000;
            }, quick);
            TaskCore slow = this.Add<StartProcessTask>(t =>
            {
                t.Filename = "sleep";
                t.Arguments = "60";
                t.WaitForExit = false;
                t.ResultingProcessVariable = "Slow";
            }, wait);
            TaskCore kill = this.Add<KillProcessTask>(t => t.Process = "Slow", slow);
            TaskCore late = this.Add<StartProcessTask>(t =>
            {
                t.Filename = "sleep";
                t.Arguments = "2";
                t.WaitForExit = true;
                // 200 ms is shorter than the 2-second sleep, so this last task fails with a
                // TimeoutException.
                t.WaitTimeout = 200;
            }, kill);

            this._surface.Run();

            Assert.Equal(RunResult.Failed, late.RunResult);
            Assert.IsType<TimeoutException>(late.Exception);
            Assert.Equal(RunResult.SucceededTrue, wait.RunResult);
            // The process objects are stored in the named variables, so the asserts can read
            // HasExited from them.
            Assert.True(((Process)this._surface.Variable("Quick")).HasExited);
            Assert.Equal(RunResult.SucceededTrue, kill.RunResult);
            Assert.True(((Process)this._surface.Variable("Slow")).HasExited);
        }

        [Fact]
        public void MessageBoxStoresTheAnswerAndFailsOnAnErrorAnswer()
        {
            TaskCore message = this.Add<MessageBoxTask>(t =>
            {
                t.Message = "Deploy now?";
                t.Buttons = MessageBoxButtons.YesNo;
                t.DialogResultVariable = "Answer";
                // Answers in this list make the task fail instead of succeed.
                t.ErrorDialogResults = new[] { DialogResult.No };
            });

            Ui.Answer<Form>(form => form.DialogResult = DialogResult.Yes);
            this._surface.Run();
            Assert.Equal(DialogResult.Yes, this._surface.Variable("Answer"));
            Assert.Equal(RunResult.SucceededTrue, message.RunResult);

            // The No answer is in ErrorDialogResults, so the second run fails and its message
            // names the answer.
            Ui.Answer<Form>(form => form.DialogResult = DialogResult.No);
            this._surface.Run();
            Assert.Equal(RunResult.Failed, message.RunResult);
            Assert.Equal("User selected No.", message.Exception.Message);

            ((MessageBoxTask)message.TaskImplementation).Message = "Deploy later?";
            // After a direct change of Message, Undo brings back the configured text.
            this._surface.DesignSurface.Undo();
            Assert.Equal("Deploy now?", ((MessageBoxTask)message.TaskImplementation).Message);
        }

        [Fact]
        public void UserInputStoresWhatTheUserTyped()
        {
            TaskCore input = this.Add<UserInputTask>(t =>
            {
                t.UserInputType = UserInputType.OneTextBox;
                t.Control1Label = "Name";
                t.Control1ResultVariable = "TypedName";
            });
            Ui.Answer<UserInputForm>(form =>
            {
                // The answer fills the first text box and confirms; the task copies that text into
                // Control1ResultVariable.
                form.TextBox1 = "Ada";
                form.DialogResult = DialogResult.OK;
            });

            this._surface.Run();

            Assert.Equal(RunResult.SucceededTrue, input.RunResult);
            Assert.Equal("Ada", this._surface.Variable("TypedName"));
        }

        [Fact]
        public void ReadFilePutsTheTextInAVariable()
        {
            // The newline is kept as written and is read back unchanged.
            string file = this.Write("in.txt", "first line\nsecond line");
            this.Add<ReadFileTask>(t =>
            {
                t.File = file;
                t.ResultingVariable = "Text";
            });

            this._surface.Run();

            Assert.Equal("first line\nsecond line", this._surface.Variable("Text"));
        }

        [Fact]
        public void WriteFileWritesAndRefusesToOverwriteWhenTold()
        {
            string file = Path.Combine(this._folder, "out.txt");
            TaskCore write = this.Add<WriteFileTask>(t =>
            {
                t.File = file;
                t.FileContents = "written";
                t.EncodingType = EncodingType.UTF8;
                // The first run creates the file. The second run finds it already present and
                // fails rather than replacing it.
                t.Overwrite = OverwriteType.DoNotOverwrite;
            });

            this._surface.Run();
            Assert.Equal("written", File.ReadAllText(file));

            this._surface.Run();
            Assert.Equal(RunResult.Failed, write.RunResult);
            Assert.Contains("will not be overwritten", write.Exception.Message);
        }

        [Fact]
        public void RegexReplacesEveryMatch()
        {
            this.Add<RegexTask>(t =>
            {
                t.SourceText = "a1b22c333";
                t.RegexMatchPattern = @"\d+";
                // "\d+" matches "1", "22" and "333" in turn, and each run is replaced by one "#",
                // giving "a#b#c#".
                t.RegexReplacePattern = "#";
                t.MatchCountType = MatchCountType.All;
                t.ResultVariable = "Masked";
            });

            this._surface.Run();

            Assert.Equal("a#b#c#", this._surface.Variable("Masked"));
        }

        [Fact]
        public void RegistryAddsAKeySetsAValueAndReadsItBack()
        {
            // A fresh key per run under CurrentUser keeps leftovers from other runs out; it is
            // deleted after the run.
            string keyPath = @"Software\ScriptStudioTests\" + Guid.NewGuid().ToString("N");
            TaskCore add = this.Add<RegistryTask>(t =>
            {
                t.RegistryOperation = RegistryOperation.AddKey;
                t.Hive = RegistryHive.CurrentUser;
                t.KeyPath = keyPath;
            });
            TaskCore set = this.Add<RegistryTask>(t =>
            {
                t.RegistryOperation = RegistryOperation.SetValue;
                t.Hive = RegistryHive.CurrentUser;
                t.KeyPath = keyPath;
                t.ValueName = "Greeting";
                t.Value = "hello";
                t.RegistryValueKind = RegistryValueKind.String;
            }, add);
            TaskCore lines = this.Add<RegistryTask>(t =>
            {
                t.RegistryOperation = RegistryOperation.SetValue;
                t.Hive = RegistryHive.CurrentUser;
                t.KeyPath = keyPath;
                t.ValueName = "Lines";
                // A MultiString value given with newlines is stored as the parts "one" and "two".
                t.Value = "one\ntwo";
                t.RegistryValueKind = RegistryValueKind.MultiString;
            }, set);
            TaskCore bytes = this.Add<RegistryTask>(t =>
            {
                t.RegistryOperation = RegistryOperation.SetValue;
                t.Hive = RegistryHive.CurrentUser;
                t.KeyPath = keyPath;
                t.ValueName = "Bytes";
                // A Binary value given as space-separated hex pairs: 01, 0A and FF are stored as
                // bytes 1, 10 and 255.
                t.Value = "01 0A FF";
                t.RegistryValueKind = RegistryValueKind.Binary;
            }, lines);
            this.Add<RegistryTask>(t =>
            {
                t.RegistryOperation = RegistryOperation.QueryValue;
                t.Hive = RegistryHive.CurrentUser;
                t.KeyPath = keyPath;
                t.ValueName = "Greeting";
                t.ResultingVariable = "Read";
            }, bytes);

            this._surface.Run();
            Assert.Equal(RunResult.SucceededTrue, bytes.RunResult);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                Assert.Equal(new[] { "one", "two" }, (string[])key.GetValue("Lines"));
                Assert.Equal(new byte[] { 1, 10, 255 }, (byte[])key.GetValue("Bytes"));
            }
            // The key is removed before the last assert so that a failing assert does not leave it
            // behind.
            Registry.CurrentUser.DeleteSubKeyTree(keyPath);

            Assert.Equal("hello", this._surface.Variable("Read"));
        }

        [Fact]
        public void RegistryEditorBrowsesToAKeyAndItsValue()
        {
            // Mono's registry keeps key names in lower case.
            string parent = @"software\scriptstudiotests\" + Guid.NewGuid().ToString("N");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(parent + @"\settings"))
            {
                key.SetValue("Greeting", "hello");
            }
            // "vanished" is created so it appears in the tree; the browse answer deletes it after
            // it has been listed.
            Registry.CurrentUser.CreateSubKey(parent + @"\vanished").Close();
            // Collects any exception thrown while browsing from either dialog; the test requires
            // that none escape.
            Exception escaped = null;
            TaskCore task = this.Add<RegistryTask>(t =>
            {
                t.RegistryOperation = RegistryOperation.QueryValue;
                t.Hive = RegistryHive.CurrentUser;
                t.KeyPath = parent;
                t.ResultingVariable = "Read";
            });
            Ui.Answer<BrowseRegistryForm>(form =>
            {
                TreeView tree = (TreeView)form.Controls.Find("uxTree", true).Single();
                // The tree opens with the key path's node selected; expanding it lists its
                // subkeys.
                tree.SelectedNode.Expand();
                // A key deleted after it was listed shows nothing when selected or expanded.
                TreeNode vanished = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(node => node.Text == "vanished");
                Registry.CurrentUser.DeleteSubKey(parent + @"\vanished");
                try
                {
                    tree.SelectedNode = vanished;
                    vanished.Expand();
                }
                catch (Exception exception)
                {
                    escaped = exception;
                }
                tree.SelectedNode = vanished.Parent;
                tree.SelectedNode = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(node => node.Text == "settings");
                ((ListView)form.Controls.Find("uxValuesList", true).Single()).Items[0].Selected = true;
                form.DialogResult = DialogResult.OK;
            });
            Ui.Answer<EditRegistryValueForm>(form =>
            {
                // Browse from a hive box left empty starts at CurrentUser.
                form.Controls.Find("uxHive", true).Single().Text = "";
                try
                {
                    ((Button)form.Controls.Find("uxBrowse", true).Single()).PerformClick();
                }
                catch (Exception exception)
                {
                    escaped = exception;
                }
                form.DialogResult = DialogResult.OK;
            });

            // Opened from the Key Path row; the grid writes the editor's result back to that row.
            DropDownHost host = new DropDownHost(task, "KeyPath");
            // Edit returns the chosen key path, and writing it through the PropertyDescriptor
            // mirrors the grid. The editor also sets ValueName, which the asserts check.
            host.PropertyDescriptor.SetValue(task, host.Edit(parent));
            this._surface.Run();
            Registry.CurrentUser.DeleteSubKeyTree(parent);

            RegistryTask registry = (RegistryTask)task.TaskImplementation;
            Assert.Null(escaped);
            // The key path now ends in the chosen subkey, and the value name is the one picked in
            // the list.
            Assert.Equal(new[] { parent + @"\settings", "Greeting" }, new[] { registry.KeyPath, registry.ValueName });
            Assert.Equal("hello", this._surface.Variable("Read"));
        }

        [Fact]
        public void ExpressionsEditorRefusesAnInvalidOrEmptyExpression()
        {
            TaskCore sleep = this.Add<SleepTask>(t => t.SleepTime = 0);

            // An expression naming an undeclared variable is accepted. "1 >" is refused as
            // invalid, and a null expression is refused as empty.
            Assert.Null(Express(sleep, "Duration (ms)", "Later + 1"));
            Assert.Contains("The expression is invalid", Express(sleep, "Duration (ms)", "1 >"));
            Assert.Contains("The expression for property Duration (ms) is empty", Express(sleep, "Duration (ms)", null));
            Assert.Equal("SleepTime = Later + 1", sleep.Expressions.Single().ToString());

            // The refused edits recorded nothing, so Undo takes back the accepted one.
            this._surface.DesignSurface.Undo();
            Assert.Empty(sleep.Expressions);
        }

        [Fact]
        public void CreateFileCollectionTakesItsSourceFolderFromAnExpression()
        {
            this.Write("a.txt", "");
            TaskCore files = this.Add<CreateFileCollectionTask>(t =>
            {
                // The task starts out pointing at the temp root; the expression below redirects it
                // to the test folder, so only a.txt from there is listed.
                t.CollectionObject = new FileSystemUtility(Path.GetTempPath(), "*.txt", false);
                t.VariableName = "Files";
            });
            this.Local("Folder", this._folder);
            // Folder is declared before the expression is entered, and the display name "Source
            // Folder" selects the property.
            Assert.Null(Express(files, "Source Folder", "Folder"));

            this._surface.Run();

            Assert.Equal(new[] { Path.Combine(this._folder, "a.txt") }, (List<string>)this._surface.Variable("Files"));
        }

        [Fact]
        public void EnumEditorShowsDescriptionsAndSetsThePickedValue()
        {
            TaskCore task = this._surface.Drop(typeof(FileSystemTask));

            // The editor lists descriptions such as "Copy Files"; the host picks that text and the
            // editor returns the matching enum value.
            DropDownHost host = new DropDownHost(task, "Operation", "Copy Files");
            Assert.Equal(FileSystemOperation.CopyFiles, host.Edit(FileSystemOperation.None));
            Assert.Contains("Move Files", host.Offered);
        }

        [Fact]
        public void SwitchEditorAcceptsAStringExpression()
        {
            this.Local("Letter", "b");
            TaskCore choice = this._surface.Drop(typeof(SwitchTask));
            string result = null;
            Ui.Answer<EditExpressionForm>(form =>
            {
                form.Expression = "Letter";
                // The preview label is read after the expression is set, so it shows the evaluated
                // result.
                result = form.Controls.Find("uxExpressionResult", true).Single().Text;
                form.DialogResult = DialogResult.OK;
            });

            // The editor returns the expression text itself, while its preview showed the value
            // 'b'.
            Assert.Equal("Letter", new DropDownHost(choice, "SwitchExpression").Edit(null));
            Assert.Equal("Expression (result = 'b')", result);
        }

        [Fact]
        public void OneComboBoxWithNoItemsOpensItsDialog()
        {
            // No combo items are set; the test checks that the dialog still opens and the task
            // succeeds.
            TaskCore input = this.Add<UserInputTask>(t =>
            {
                t.UserInputType = UserInputType.OneComboBox;
                t.Control1Label = "Pick";
            });
            bool shown = false;
            Ui.Answer<UserInputForm>(form =>
            {
                shown = true;
                form.DialogResult = DialogResult.OK;
            });

            this._surface.Run();

            Assert.True(shown);
            Assert.Equal(RunResult.SucceededTrue, input.RunResult);
        }

        [Fact]
        public void SleepWaitsItsDuration()
        {
            TaskCore sleep = this.Add<SleepTask>(t => t.SleepTime = 300);
            DateTime started = DateTime.Now;

            this._surface.Run();

            // The start time is taken before the run, so the gap to TimeFinished must cover the
            // full 300 ms.
            Assert.True(sleep.TimeFinished - started >= TimeSpan.FromMilliseconds(300));
        }

        [Fact]
        public void VariableSetsEachVariableInOrder()
        {
            this.Local("Total", 1);
            this.Add<VariableTask>(t =>
            {
                t.Variables.Add(Set("Total", "Total + 2"));
                // The rows apply in order: 1 + 2 = 3, then 3 * 10 = 30; a reversed order would
                // give 12.
                t.Variables.Add(Set("Total", "Total * 10"));
                t.Variables.Add(Set("Label", "plain words"));
            });

            this._surface.Run();

            Assert.Equal(30, this._surface.Variable("Total"));
        }

        [Fact]
        public void MSBuildEndsWhereTheWindowsFolderIsMissing()
        {
            TaskCore build = this.Add<MSBuildTask>(t =>
            {
                // The solution file need not exist; the run ends before any build is started.
                t.ProjectOrSolution = Path.Combine(this._folder, "App.sln");
                t.Target = "Rebuild";
                t.Configuration = "Release";
            });

            this._surface.Run();

            // Mono has no Windows system folder to look for MSBuild.exe under.
            Assert.Equal(RunResult.Failed, build.RunResult);
            Assert.IsType<ArgumentException>(build.Exception);
        }

        [Fact]
        public void ServiceControllerEndsWhereTheServiceManagerIsMissing()
        {
            TaskCore service = this.Add<ServiceControllerTask>(t =>
            {
                t.Action = ServiceControllerAction.GetStatus;
                t.ServiceName = "cron";
                t.ResultingStatusVariable = "Status";
            });

            this._surface.Run();

            // Mono has no service manager to ask.
            Assert.Equal(RunResult.Failed, service.RunResult);
            Assert.IsType<NotImplementedException>(service.Exception);
        }

        [Fact]
        public void DropDownEditorsOfferTheWritableVariablesAndCombineFlags()
        {
            this.Local("Target", "x");
            // The command-line argument "given" should not be offered as a variable to write to,
            // while the declared local Target should be.
            this._surface.DesignSurface.CommandlineArguments = new[] { "given=1" };
            TaskCore read = this._surface.Drop(typeof(ReadFileTask));
            TaskCore regex = this._surface.Drop(typeof(RegexTask));

            DropDownHost host = new DropDownHost(read, "ResultingVariable", "Target");
            Assert.Equal("Target", host.Edit(null));
            Assert.Contains("Target", host.Offered);
            Assert.DoesNotContain("given", host.Offered);

            // For flags the editor uses a checked list; checking IgnoreCase and Multiline returns
            // both combined.
            host = new DropDownHost(regex, "RegexOptions", "IgnoreCase", "Multiline");
            Assert.Equal(RegexOptions.IgnoreCase | RegexOptions.Multiline, host.Edit(RegexOptions.None));
        }

        [Fact]
        public void EveryTaskTypeSurvivesSaveAndLoad()
        {
            // Every concrete ITaskImplementation type in the task assembly is dropped once; the
            // count assert fixes the set at 25.
            Type[] taskTypes = typeof(SleepTask).Assembly.GetTypes().Where(t => typeof(ITaskImplementation).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
            foreach (Type taskType in taskTypes)
            {
                this._surface.Drop(taskType);
            }
            // Looks a task up by exact type; Single holds because each type was dropped once, and
            // after LoadProgram it finds the reloaded task.
            Func<Type, ITaskImplementation> task = taskType => this._surface.Program.ProgramSnippet.Tasks.Single(t => t.TaskImplementation.GetType() == taskType).TaskImplementation;
            ((WaitForProcessExitTask)task(typeof(WaitForProcessExitTask))).Timeout = 1500;
            // A non-empty password makes the save cover a SecureString property.
            System.Security.SecureString password = new System.Security.SecureString();
            password.AppendChar('x');
            ((StartProcessTask)task(typeof(StartProcessTask))).Password = password;
            string file = Path.Combine(this._folder, "all.program");
            string refused = null;
            // A box titled "Save File Error" marks the save as refused and is closed so the test
            // can continue.
            Ui.Answer<Form>(box =>
            {
                refused = "the save failed";
                box.Close();
            }, box => box.Text == "Save File Error");

            this._surface.DesignSurface.SaveProgram(file);
            this._surface.DesignSurface.LoadProgram(file);

            Assert.Null(refused);
            Assert.Equal(1500, ((WaitForProcessExitTask)task(typeof(WaitForProcessExitTask))).Timeout);

            Assert.Equal(25, taskTypes.Length);
            // The ordered type lists must be equal, so after loading each task type is present
            // exactly once.
            Assert.Equal(taskTypes.OrderBy(t => t.Name), this._surface.Program.ProgramSnippet.Tasks.Select(t => t.TaskImplementation.GetType()).Where(taskTypes.Contains).OrderBy(t => t.Name));
        }

        [Theory]
        [InlineData(typeof(CreateFileCollectionTask), "'Variable Name'")]
        [InlineData(typeof(EditTextTask), "'Match Pattern'")]
        [InlineData(typeof(FileSystemTask), "'Operation'")]
        [InlineData(typeof(ForEachTask), "'Collection Object'")]
        [InlineData(typeof(ForTask), "'InitializeValue'")]
        [InlineData(typeof(WhileTask), "'Condition Expression'")]
        [InlineData(typeof(IfThenElseTask), "'If Condition'")]
        [InlineData(typeof(SwitchTask), "'Switch Expression'")]
        [InlineData(typeof(KillProcessTask), "'Process'")]
        [InlineData(typeof(WaitForProcessExitTask), "'Process'")]
        [InlineData(typeof(ReadFileTask), "'File'")]
        [InlineData(typeof(WriteFileTask), "'File'")]
        [InlineData(typeof(RegexTask), "'Regex Match Pattern'")]
        [InlineData(typeof(RegistryTask), "'Key Path'")]
        [InlineData(typeof(ServiceControllerTask), "'Service Name'")]
        public void ARequiredPropertyLeftEmptyFailsTheTaskWithItsMessage(Type taskType, string property)
        {
            // The task keeps its default, empty properties; linked from Start, it is reached by
            // the run.
            TaskCore task = this._surface.Drop(taskType);
            Surface.Link(this._surface.Start, task);

            this._surface.Run();

            Assert.Equal(RunResult.Failed, task.RunResult);
            // The message must name the empty property by its quoted display name, such as "'Key
            // Path'".
            Assert.Contains(property, task.Exception.Message);
        }

        /// <summary>
        /// The properties panel around a drop-down editor: it opens the task property's own editor
        /// and picks the items a user clicks.
        /// </summary>
        internal sealed class DropDownHost : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            /// <summary>
            /// Texts of the items to pick, applied in order when a drop-down control is handed
            /// over.
            /// </summary>
            private readonly string[] _picks;

            public DropDownHost(TaskCore task, string property, params string[] picks)
            {
                this.Instance = task;
                // The property is found by name among the task's TypeDescriptor properties. If the
                // name does not match, PropertyDescriptor is null and Edit cannot run.
                this.PropertyDescriptor = TypeDescriptor.GetProperties(task)[property];
                this._picks = picks;
            }

            public object Instance { get; private set; }

            public PropertyDescriptor PropertyDescriptor { get; private set; }

            public IContainer Container
            {
                // No container is given to editors.
                get { return null; }
            }

            public string[] Offered { get; private set; }

            public object Edit(object value)
            {
                // Takes the editor declared for the property and passes this host as both context
                // and service provider. Editors that ask for IWindowsFormsEditorService are then
                // served by DropDownControl and ShowDialog below.
                UITypeEditor editor = (UITypeEditor)this.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                return editor.EditValue(this, this, value);
            }

            public void DropDownControl(Control control)
            {
                ListBox list = (ListBox)control;
                // Records every item's text so tests can assert what the editor offered.
                this.Offered = list.Items.Cast<object>().Select(item => item.ToString()).ToArray();
                CheckedListBox checkedList = list as CheckedListBox;
                foreach (string pick in this._picks)
                {
                    // A pick that is not offered gives index -1; SetItemChecked then throws
                    // ArgumentOutOfRangeException, and setting SelectedIndex to -1 clears the
                    // selection.
                    int index = Array.IndexOf(this.Offered, pick);
                    if (checkedList != null)
                    {
                        // Checked lists keep every pick, which is how flag values are combined.
                        checkedList.SetItemChecked(index, true);
                    }
                    else
                    {
                        // A plain list keeps only one selection, so with several picks the last
                        // one wins.
                        list.SelectedIndex = index;
                    }
                }
            }

            /// <summary>
            /// Nothing is shown on screen, so there is nothing to close; the editor reads the
            /// selection once DropDownControl returns.
            /// </summary>
            public void CloseDropDown()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                // The dialog is shown modally; a test must set up an answer for it beforehand or
                // the call does not return.
                return dialog.ShowDialog();
            }

            public object GetService(Type serviceType)
            {
                // Only the editor service is offered; every other service request gets null.
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public bool OnComponentChanging()
            {
                // Returning true lets editors go ahead with their changes.
                return true;
            }

            public void OnComponentChanged()
            {
            }
        }
    }
}
