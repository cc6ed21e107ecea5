/*
 * Tests the update check against a local TestServer that answers with a fixed page.
 * UpgradeComponent is checked synchronously with CheckForUpdate for its returned state, the order
 * of its events and LatestVersion. UpgradeControl and UpgradeForm check asynchronously, so those
 * tests pump messages with Ui.WaitFor until their events arrive. Each test starts its own server
 * and disposes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ElbeRix.Utilities.Update;
using Xunit;

namespace ElbeRix.ScriptStudio.Tests
{
    public class UpdateTests
    {
        private static readonly Version Local = new Version(1, 0, 0, 0);

        private static UpgradeComponent CreateComponent(string url)
        {
            // ApplicationVersionKey names the element whose content is read as the latest version.
            return new UpgradeComponent { Url = url, LocalVersion = Local, ApplicationVersionKey = "ScriptStudio" };
        }

        [Fact]
        public void NewerVersionRaisesBothEvents()
        {
            using (TestServer server = new TestServer("<ScriptStudio>1.2.0.0</ScriptStudio>"))
            {
                UpgradeComponent component = CreateComponent(server.Url);
                List<string> raised = new List<string>();
                component.UpgradeCheckCompleted += (s, e) => raised.Add("completed " + e.UpgradeState);
                component.UpgradeAvailable += (s, e) => raised.Add("available " + e.AvailableVersion);

                Assert.Equal(UpgradeState.UpdateIsAvailable, component.CheckForUpdate());
                // Exactly one of each is raised, completed first and available second.
                Assert.Equal(new[] { "completed UpdateIsAvailable", "available 1.2.0.0" }, raised);
            }
        }

        [Fact]
        public void SameVersionIsNotAnUpdate()
        {
            using (TestServer server = new TestServer("<ScriptStudio>1.0.0.0</ScriptStudio>"))
            {
                UpgradeComponent component = CreateComponent(server.Url);
                bool available = false;
                component.UpgradeAvailable += (s, e) => available = true;

                // An equal version is not newer, so UpgradeAvailable is not raised.
                Assert.Equal(UpgradeState.UpdateNotAvailable, component.CheckForUpdate());
                Assert.False(available);
            }
        }

        [Fact]
        public void ApplicationVersionKeyPicksItsElement()
        {
            // The Other element comes first, so this shows that the key picks by name and not by
            // position.
            using (TestServer server = new TestServer("<Other>9.0.0.0</Other><ScriptStudio>1.2.3.4</ScriptStudio>"))
            {
                UpgradeComponent component = CreateComponent(server.Url);
                component.CheckForUpdate();
                Assert.Equal(new Version(1, 2, 3, 4), component.LatestVersion);

                component.ApplicationVersionKey = null;
                component.CheckForUpdate();
                Assert.Equal(new Version(9, 0, 0, 0), component.LatestVersion);
            }
        }

        [Fact]
        public void UnreachableUrlOrPageWithoutVersionFails()
        {
            // Nothing listens on a fresh free port, so the check returns CheckFailed instead of
            // throwing.
            Assert.Equal(UpgradeState.CheckFailed, CreateComponent("127.0.0.1:" + TestServer.FreePort() + "/version.xml").CheckForUpdate());
            using (TestServer server = new TestServer("<ScriptStudio>none</ScriptStudio>"))
            {
                // A page that is reached but holds no readable version also gives CheckFailed.
                Assert.Equal(UpgradeState.CheckFailed, CreateComponent(server.Url).CheckForUpdate());
            }
        }

        [Fact]
        public void MissingUrlOrLocalVersionThrows()
        {
            // A missing Url or LocalVersion throws InvalidOperationException, unlike unreachable
            // or unreadable pages, which return a state.
            Assert.Throws<InvalidOperationException>(() => new UpgradeComponent { LocalVersion = Local }.CheckForUpdate());
            Assert.Throws<InvalidOperationException>(() => new UpgradeComponent { Url = "127.0.0.1" }.CheckForUpdate());
        }

        [Theory]
        [InlineData("<ScriptStudio>1.2.0.0</ScriptStudio>", "There is a newer version of this application available.")]
        [InlineData("<ScriptStudio>1.0.0.0</ScriptStudio>", "You are already running the latest version of this application")]
        [InlineData("no version here", "Check for update failed.  Could not reach")]
        public void ControlTextTellsTheOutcome(string page, string expected)
        {
            using (TestServer server = new TestServer(page))
            using (UpgradeControl control = new UpgradeControl(Local, server.Url))
            {
                control.ApplicationVersionKey = "ScriptStudio";
                bool completed = false;
                control.UpgradeCheckCompleted += (s, e) => completed = true;
                // The check runs asynchronously, so WaitFor pumps messages until
                // UpgradeCheckCompleted has fired.
                control.CheckForUpdateAsync();

                Assert.True(Ui.WaitFor(() => completed));
                string text = control.Controls["uxText"].Text;
                Assert.StartsWith("Your Current Version:\t1.0.0.0", text);
                Assert.Contains(expected, text);
            }
        }

        [Fact]
        public void ClosingTheDialogWhileItChecksEndsTheCheckQuietly()
        {
            // The 500 ms delay keeps the check waiting while the form is shown and closed.
            using (TestServer server = new TestServer("<ScriptStudio>1.2.0.0</ScriptStudio>", 0, 500))
            {
                UpgradeForm form = new UpgradeForm(Local, server.Url, null, "ScriptStudio");
                form.Show();
                Application.DoEvents();
                form.Close();

                // The check's answer comes after the dialog has gone.
                DateTime answered = DateTime.Now.AddSeconds(1.5);
                // 1.5 seconds outlasts the delay, so the answer arrives after Close; the test
                // passes if that late answer raises nothing.
                Assert.True(Ui.WaitFor(() => DateTime.Now > answered));
                Assert.True(form.IsDisposed);
            }
        }

        [Theory]
        [InlineData("<ScriptStudio>1.2.0.0</ScriptStudio>", true)]
        [InlineData("<ScriptStudio>1.0.0.0</ScriptStudio>", false)]
        public void StartCheckShowsTheDialogOnlyForANewerVersion(string page, bool shown)
        {
            using (TestServer server = new TestServer(page))
            using (UpgradeForm form = new UpgradeForm(Local, server.Url, null, "ScriptStudio"))
            {
                UpgradeControl control = (UpgradeControl)form.Controls["uxUpgradeControl"];
                bool completed = false;
                bool opened = false;
                int available = 0;
                control.UpgradeCheckCompleted += (s, e) => completed = true;
                // The shown dialog checks again; it is closed once that check has been handled.
                form.Shown += (s, e) =>
                {
                    opened = true;
                    Ui.WaitFor(() => available > 0);
                    form.Close();
                };

                // For a newer page the startup check and the check of the shown dialog each raise
                // UpgradeAvailable, so two events mean both ran; for an equal page only completion
                // is awaited.
                form.ShowDialogAsync(null);
                control.UpgradeAvailable += (s, e) => available++;
                Assert.True(Ui.WaitFor(() => shown ? available == 2 : completed));
                // The dialog is shown only when the page holds a newer version.
                Assert.Equal(shown, opened);
            }
        }
    }
}
