/*
 * Drives the main window end to end. One test opens a saved program, first from the command-line
 * arguments and then through the Open menu, runs it, and checks the variable, the log, the
 * function list, the navigation tree and the connection line. Another runs eight concurrent
 * conversion branches ten times, and the last checks that the upgrade dialog hands the site
 * address to a browser. Private controls are reached by reflection through Field. Modal dialogs
 * are answered by Ui.Answer, which must be armed before the call that shows the dialog, because
 * that call blocks until the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElbeRix.ProcessDesignStudio.GenericTasks;
using ElbeRix.ScriptStudio.Core;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Navigation;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Tasks.UserFunctions;
using ElbeRix.ScriptStudio.GenericTasks;
using ElbeRix.Utilities.Update;
using Xunit;

namespace ElbeRix.ScriptStudio.Tests
{
    /// <summary>
    /// The main window as the program starts it, with the settings of this assembly's App.config.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// GetField with NonPublic does not return private fields declared on base classes, so this
        /// walks up BaseType until some type declares the name and then reads it there; a name no
        /// type declares ends in a NullReferenceException once the chain runs out.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Pre-order flattening: each node comes before all of its descendants, and they come
        /// before its next sibling, so A with child B and sibling C yields A, B, C.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(node => new[] { node }.Concat(Nodes(node.Nodes)));
        }

        /// <summary>
        /// A program whose Start links into a user function that greets a command-line variable.
        /// </summary>
        private static string SaveProgramWithAFunction()
        {
            // A fresh name per call keeps runs apart; the caller deletes the file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ssp");
            using (Surface surface = new Surface())
            {
                // The expression reads who, which the program never declares; the run gets it from
                // a "who=World" argument, giving "Hello World".
                TaskCore greet = surface.Drop(typeof(VariableTask));
                ((VariableTask)greet.TaskImplementation).Variables.Add(new VariableInfo { VariableName = "Greeting", Expression = "\"Hello \" + who" });
                Surface.Link(surface.Start, greet);
                // Selecting greet makes it what the create-function menu item acts on.
                greet.Control.Selected = true;
                // Armed before the click, since the click shows the name dialog modally and does
                // not return until it is answered.
                Ui.Answer<EditUserFunctionForm>(form =>
                {
                    form.FunctionName = "Greet";
                    form.DialogResult = DialogResult.OK;
                });
                // After this click the program holds a UserFunctionTask called Greet on Start's
                // single line, which RunsWithItsPanesJoined relies on.
                Field<ToolStripMenuItem>(greet.Control, "uxCreateFunctionFromSelectedToolStripMenuItem").PerformClick();
                surface.DesignSurface.SaveProgram(file);
            }
            return file;
        }

        /// <summary>
        /// Runs the opened program from the Run menu and checks the panes, the variable and the line.
        /// </summary>
        private static void RunsWithItsPanesJoined(MainForm form)
        {
            DesignSurface surface = Field<Designer>(form, "uxDesigner").DesignSurface;
            TaskCore start = (TaskCore)surface.Program.ProgramSnippet.StartTasks[0];
            ConnectionControl line = surface.ContainedDesignSurface.ConnectionControls.Cast<ConnectionControl>().Single();
            // The loaded line must start exactly at the start task's first output point, so a line
            // that was not reattached to its task fails here.
            Assert.Equal(start.Control.OutputControls[0].OutputPointOnDesignSurface, line.StartPointOnDesignSurface);

            Field<ToolStripMenuItem>(form, "uxRunMenuItem").PerformClick();
            // Pumping messages while waiting lets the run's threads update the controls; the
            // DoEvents after it handles the last posted updates before the panes are read.
            Assert.True(Ui.WaitFor(() => !surface.Program.IsRunning));
            Application.DoEvents();

            UserFunctionTask call = (UserFunctionTask)surface.Program.ProgramSnippet.Tasks.Single(t => t is UserFunctionTask);
            // Greeting lives in the function's child snippet, so it is read there and not from the
            // top snippet.
            Assert.Equal("Hello World", call.ChildSnippet.GetVariables(VariableScopes.All)["Greeting"].Value);
            Assert.NotEqual(0, Field<DataGridView>(Field<Log>(form, "uxLog"), "uxGrid").Rows.Count);
            Assert.Contains("Greet", Field<ListView>(Field<UserFunctions>(form, "uxUserFunctions"), "uxListView").Items.Cast<ListViewItem>().Select(item => item.Text));
            TreeView tree = Field<TreeView>(Field<ContainerTree>(Field<Navigation>(form, "uxNavigation"), "uxContainerTree"), "uxTreeView");
            Assert.Contains(Nodes(tree.Nodes), node => node.Text.Contains("Greet"));
        }

        [Fact]
        public void AProgramOpenedFromTheMenuOrAsTheFirstArgumentRunsWithItsPanesArgumentsAndLines()
        {
            string file = SaveProgramWithAFunction();

            // The first argument is the program file; the following "name=value" argument supplies
            // who.
            using (MainForm form = new MainForm(new[] { file, "who=World" }))
            {
                form.Show();
                Application.DoEvents();
                RunsWithItsPanesJoined(form);
            }

            using (MainForm form = new MainForm(new[] { "who=World" }))
            {
                form.Show();
                Application.DoEvents();
                OpenFileDialog dialog = Field<OpenFileDialog>(form, "uxOpenFileDialog");
                // Mono's dialog starts on a Desktop folder that this machine lacks.
                dialog.InitialDirectory = Path.GetDirectoryName(file);
                // The file dialog is itself a Form, so the filter picks the one titled Open; the
                // answer types the path into its private name box and presses its private button.
                Ui.Answer<Form>(box =>
                {
                    Field<ComboBox>(dialog, "fileNameComboBox").Text = file;
                    Field<Button>(dialog, "openSaveButton").PerformClick();
                }, box => box.Text == "Open");
                // This click blocks in the file dialog until the answer above presses Open.
                Field<ToolStripMenuItem>(form, "uxOpenMenuItem").PerformClick();
                Application.DoEvents();
                RunsWithItsPanesJoined(form);
            }
            // Deleted only after both windows have loaded it.
            File.Delete(file);
        }

        [Fact]
        public void BranchesRunningAtOnceEachSetTheirOwnVariableWhileTheVariablesPageIsHidden()
        {
            using (MainForm form = new MainForm(new string[0]))
            {
                form.Show();
                Application.DoEvents();
                Surface surface = new Surface(Field<Designer>(form, "uxDesigner").DesignSurface);
                // Every branch reads this single Text variable, so the eight conversions share one
                // input.
                surface.Program.ProgramSnippet.AddVariable(new Variable("Text", "System.String", VariableScope.Local, "42"));
                // Each branch is linked straight from Start and writes its own variable, Number1
                // to Number8, so the branches run at the same time.
                TaskCore[] branches = Enumerable.Range(1, 8).Select(branch =>
                {
                    TaskCore convert = surface.Drop(typeof(ConvertTypeTask));
                    ConvertTypeTask task = (ConvertTypeTask)convert.TaskImplementation;
                    task.ConvertVariable = "Text";
                    task.ConversionType = "System.Int32";
                    task.ResultingVariable = "Number" + branch;
                    Surface.Link(surface.Start, convert);
                    return convert;
                }).ToArray();

                // Ten runs let the eight branches overlap in different orders; each run must leave
                // all eight at 42.
                for (int run = 0; run < 10; run++)
                {
                    surface.Run();

                    Assert.All(branches, branch => Assert.Equal(RunResult.SucceededTrue, branch.RunResult));
                    Assert.All(Enumerable.Range(1, 8), branch => Assert.Equal(42, surface.Variable("Number" + branch)));
                }
            }
        }

        [Fact]
        public void UpgradeOpensTheWebsiteWhenTheStandInHoldsAHigherVersion()
        {
            // The browser that xdg-open starts writes the address it is given to a file.
            string opened = Path.GetTempFileName();
            string browser = Path.GetTempFileName();
            // $1 is the address the browser is given, and the > redirect overwrites, so the file
            // holds only the last address.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            // Set before the window is made, so the browser launch started by the Upgrade click
            // picks up the script.
            Environment.SetEnvironmentVariable("BROWSER", browser);
            Exception escaped = null;
            using (new TestServer("<ScriptStudio>9.0.0.0</ScriptStudio>", 8766))
            using (MainForm form = new MainForm(new string[0]))
            {
                // Armed before Show, because the dialog is shown by the check that Show starts.
                Ui.Answer<UpgradeForm>(dialog =>
                {
                    // The shown dialog checks again; it is closed once that check has been handled,
                    // or it would open once more over a closed window.
                    Control text = dialog.Controls.Find("uxText", true).Single();
                    Ui.WaitFor(() => !text.Text.Contains("Checking..."));
                    // After the text settles, one further second passes before clicking.
                    DateTime settled = DateTime.Now.AddSeconds(1);
                    Ui.WaitFor(() => DateTime.Now > settled);
                    try
                    {
                        ((Button)dialog.Controls.Find("uxUpgrade", true).Single()).PerformClick();
                    }
                    catch (Exception exception)
                    {
                        // The action runs through BeginInvoke on the UI thread, where an exception
                        // would not reach this test, so it is kept and asserted null afterwards.
                        escaped = exception;
                    }
                    // The dialog is closed whether or not the click threw.
                    dialog.Close();
                });
                form.Show();

                // Stops as soon as the click failed or the script wrote something, or after thirty
                // seconds.
                Ui.WaitFor(() => escaped != null || File.ReadAllText(opened).Length > 0);
            }
            Environment.SetEnvironmentVariable("BROWSER", null);
            Assert.Null(escaped);
            // Trim removes the newline that echo adds; the expected address is the server's root,
            // not its version.xml page.
            Assert.Equal("http://127.0.0.1:8766/", File.ReadAllText(opened).Trim());
        }
    }
}
