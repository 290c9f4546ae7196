/*
 * Exercises the lighting client's start-up behaviour against a shared server fixture: connection
 * and docked views, the licence and connection prompts, the single-instance guard, login and
 * logout, the idle timeout, start keys and the upgrade setting. Most tests receive the running
 * main form and reach its private fields and handlers by name through reflection. Modal dialogs
 * are driven by callbacks that press buttons found by their text, and some of those callbacks are
 * deferred with Later. One test starts the real executable and watches the X window list. The only
 * test that writes a server setting restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.UIStudio.Dock;
using Xunit;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// xUnit does not run tests in the same collection in parallel with each other, so these tests
    /// can share one server fixture without racing.
    /// </summary>
    [Collection("client")]
    public class StartTests
    {
        /// <summary>
        /// A shared instance that xUnit supplies through the constructor; it carries the server
        /// port and the form for all the tests in the collection.
        /// </summary>
        private readonly ServerFixture fx;
        public StartTests(ServerFixture fx) { this.fx = fx; }

        /// <summary>
        /// Walks the control tree depth first and yields each control before its descendants; the
        /// root is not included, and because the walk is lazy the tree is read again on every
        /// enumeration.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        /// <summary>
        /// Searches every nested control for a button whose text matches exactly; First throws if
        /// there is none, which fails the test and names the missing button.
        /// </summary>
        private static void Press(Form f, string text) => All(f).OfType<Button>().First(b => b.Text == text).PerformClick();
        /// <summary>
        /// Posts the action to the form's message queue instead of running it at once, so it runs
        /// after the current call returns, for example once a modal dialog has entered its own
        /// loop.
        /// </summary>
        private static Action<Form> Later(Action<Form> act) => f => f.BeginInvoke(new Action(() => act(f)));
        /// <summary>
        /// Matches a substring in any entry, so a fragment of a caption or message is enough.
        /// </summary>
        private static bool Has(List<string> seen, string text) => seen.Any(s => s.Contains(text));

        [Fact]
        public void StartBehindLicenceConnectsAndDocksTheViews()
        {
            // Checks the connected state: the project name comes from the server, the network
            // engine exists, the dock manager holds the named tool windows, and at least one
            // document window is tagged with a Page.
            fx.Ui(form =>
            {
                Assert.False(form.IsFormClosed);
                Assert.Equal("Demo Building", form.ProjectServer.GetProjectName());
                Assert.NotNull(form.NetworkEngine);
                var dock = Ui.Get<DockManager>(form, "DockMan");
                var keys = dock.ToolWindows.Cast<ToolWindow>().Select(t => t.Key).ToList();
                Assert.Contains("dtNetwork", keys);
                Assert.Contains("dtConsole", keys);
                Assert.Contains(dock.DocumentWindows.Cast<DocumentWindow>(), d => d.Tag is Page);
                // ST01, ST08: title, tabbed views, non-closable front page, runtime version read
                Assert.StartsWith("Zalvanix Lighting Management Software", form.Text);
                // Every one of these three tool window keys must be present among the docked keys;
                // extra keys are allowed.
                Assert.Subset(new HashSet<string>(keys), new HashSet<string> { "dtMonitor", "dtBuilding", "dtEstimation" });
                var front = dock.DocumentWindows.Cast<DocumentWindow>().Single(d => d.Text == "Frontpage");
                // The front page must not be closable.
                Assert.Equal(DefaultableBoolean.False, front.CanClose);
                Assert.Equal(2, Ui.Get<int>(form, "version"));
                Assert.NotNull(Ui.Get<object>(form, "shapeCreator"));
            });
        }

        [Fact]
        public void ST01_ST05_RealStartStopsAtThePCKeyPrompt()
        {
            // Looks for the client executable beside the test assembly, so it must be copied to
            // the test output directory.
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zalvanix.ZMC.Client.exe");
            // The client is run under mono with a server argument built from the fixture port, in
            // the same form that the argument regex in the guard test accepts; output is
            // redirected so that it does not reach the test console.
            var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" server:127.0.0.1:" + ServerFixture.Port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            try
            {
                string found = "";
                // Polls at most 60 times, half a second apart (about 30 seconds in all), and stops
                // early once the prompt is seen or the process has exited.
                for (int i = 0; i < 60 && found == "" && !p.HasExited; i++)
                {
                    Thread.Sleep(500);
                    // xwininfo prints the whole X window tree, with each window title in quotes,
                    // so the licence prompt is found by its quoted title.
                    var x = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                    found = x.StandardOutput.ReadToEnd().Contains("\"PC Key Licence\"") ? "prompt" : "";
                    x.WaitForExit();
                }
                // The prompt must have appeared and the client must still be running, which shows
                // start-up halted at the prompt instead of failing.
                Assert.Equal("prompt", found);
                Assert.False(p.HasExited);
            }
            finally { if (!p.HasExited) p.Kill(); p.WaitForExit(); }
        }

        [Fact]
        public void ST02_GuardHoldsOneMutexPerPortAndMatchesServerInAnyCase()
        {
            // Reads the private static regex; the upper-case SERVER prefix shows that matching
            // ignores case, group 1 holds the port, and a six-digit port does not match.
            var rx = (Regex)typeof(MainModule).GetField("regex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal("8085", rx.Match("SERVER:host:8085").Groups[1].Value);
            Assert.False(rx.Match("server:host:123456").Success);
            var guard = typeof(MainModule).GetNestedType("procGuard", BindingFlags.NonPublic);
            // The true argument allows the guard's non-public constructor to be used.
            Func<IDisposable> make = () => (IDisposable)Activator.CreateInstance(guard, true);
            using (var held = new ManualResetEvent(false))
            using (var release = new ManualResetEvent(false))
            {
                // The holder thread creates a guard and keeps it alive until release is set; held
                // makes the main thread wait until that guard exists before it creates the second
                // one.
                var holder = new Thread(() => { using (var g = make()) { held.Set(); release.WaitOne(); } });
                holder.Start();
                held.WaitOne();
                var second = make();
                Assert.True(Ui.Get<bool>(second, "HasPrevInstance"));
                second.Dispose(); // must not throw: nothing was acquired
                release.Set();
                holder.Join();
            }
            // Once the holder has disposed of its guard, a new guard reports no previous instance.
            using (var again = make()) Assert.False(Ui.Get<bool>(again, "HasPrevInstance"));
        }

        [Fact]
        public void ST03_UnhandledExceptionDialogContinues()
        {
            fx.Ui(form =>
            {
                // Raises the thread-exception handler directly and answers the dialog with
                // Continue; the dialog text must include the caption and the exception message,
                // and the form must stay visible afterwards.
                var seen = Ui.Answer(() => MainModule.Application_ThreadException(form, new ThreadExceptionEventArgs(new InvalidOperationException("boom in handler"))), f => Press(f, "Continue"));
                Assert.True(Has(seen, "Application Error") && Has(seen, "boom in handler"));
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void ST04_ST16_SplashProgressAutoLaunchCountdownAndEscape()
        {
            fx.Ui(form =>
            {
                var splash = Ui.Get<frmSplash>(form, "splash");
                var timer = Ui.Get<System.Windows.Forms.Timer>(form, "tmrStartProject");
                // With no default page the start-project timer stays off, so the test starts the
                // countdown itself.
                Assert.False((bool)Ui.Call(form, "defaultPageExists"));
                Assert.False(timer.Enabled);
                // Sets the private counter to 2 and fires one tick by hand; the timer is still
                // enabled afterwards, so one tick does not finish a countdown of this length.
                typeof(MainForm).GetField("openProjectCounter", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 2);
                timer.Enabled = true;
                Ui.Call(form, "tmrStartProject_Tick", form, EventArgs.Empty);
                Assert.True(timer.Enabled);
                // Escape during the countdown stops it and offers the login dialog.
                var seen = Ui.Answer(() =>
                {
                    Ui.Call(form, "splash_EscapeKeyPressed", splash, EventArgs.Empty);
                    // Pumps messages for up to 100 × 20 ms = 2 seconds, stopping as soon as the
                    // Escape handler has turned the timer off.
                    for (int i = 0; i < 100 && timer.Enabled; i++) { Application.DoEvents(); Thread.Sleep(20); }
                }, f => Press(f, "Cancel"));
                Assert.False(timer.Enabled);
                Assert.True(Has(seen, "Login|"));
                Assert.True(form.Visible);
            });
        }

        [Fact]
        public void ST05_PCKeyPromptRefusesTheKeyOfAnotherPC()
        {
            fx.Ui(form =>
            {
                var lic = new Licensing();
                // A key generated for this PC must not pass as matching a different key, and empty
                // inputs are rejected.
                Assert.False(lic.CheckPCKey(lic.GeneratePCKey(), "0000-1111-2222-3333-4444"));
                Assert.False(lic.CheckPCKey("", ""));
                DialogResult r = DialogResult.None;
                var seen = Ui.Answer(() => r = new PCKeyLicense().ShowDialog(), f =>
                {
                    // Deferred so the fields exist once the dialog is showing: it types a foreign
                    // key and presses OK, which raises the refusal message, then presses Cancel;
                    // any other form, such as that message box, is closed.
                    if (f is PCKeyLicense) Later(k => { Ui.Get<TextBox>(k, "txtKey").Text = "0000-1111-2222-3333-4444"; Press(k, "OK"); Press(k, "Cancel"); })(f);
                    else f.Close();
                });
                Assert.True(Has(seen, "PC Key Licence") && Has(seen, "The PC Key is not valid for this PC"));
                Assert.Equal(DialogResult.Cancel, r);
            });
        }

        [Fact]
        public void ST06_ServerAddressComesFromSettingsWithoutACommandLineUrl()
        {
            fx.Ui(form =>
            {
                // With no command-line URL, the server address is built from settings as a tcp URL
                // on the fixture port.
                Assert.Equal("tcp://127.0.0.1:" + ServerFixture.Port, Ui.Get<string>(form, "serverURL"));
                Assert.Null(Ui.Call(form, "getCommandLineServerURL"));
                // Splits at the first colon only, so "Server:host:8085" gives the key "Server" and
                // the value "host:8085"; a UNC path gives null.
                var kv = (KeyValuePair<string, string>?)Ui.Call(form, "parseCommandLineArg", "Server:host:8085");
                Assert.Equal("Server", kv.Value.Key);
                Assert.Equal("host:8085", kv.Value.Value);
                Assert.Null(Ui.Call(form, "parseCommandLineArg", @"\\unc\client.exe"));
            });
        }

        [Fact]
        public void ST07_ConnectDialogOffersTheUrlAgainAndShowsTheException()
        {
            fx.Ui(form =>
            {
                // Creates a remoting proxy to port 1, where nothing listens, so the first call
                // throws a real connection exception for the dialog to show.
                var bad = (IProjectServer)Activator.GetObject(typeof(IProjectServer), "tcp://127.0.0.1:1/Project");
                var error = Assert.ThrowsAny<Exception>(() => bad.GetProjectName());
                var dlg = new Connect { Server = "tcp://127.0.0.1:1", Exception = error };
                DialogResult r = DialogResult.None;
                // The address is typed with spaces around it; the assertion on dlg.Server shows
                // that the dialog trims them before returning Retry.
                var seen = Ui.Answer(() => r = dlg.ShowDialog(), f => { Ui.Get<TextBox>(f, "txtServer").Text = " tcp://127.0.0.1:18085 "; Press(f, "Try again"); });
                Assert.Contains("Connect||Exception details|Cancel|Try again|...|tcp://127.0.0.1:1|Cannot connect to the Server location:", string.Join("\n", seen));
                Assert.Equal(DialogResult.Retry, r);
                Assert.Equal("tcp://127.0.0.1:18085", dlg.Server);
                // The exception-details link opens a further window, which the callback closes.
                seen = Ui.Answer(() => Ui.Call(dlg, "llExceptionDetails_Click", dlg, EventArgs.Empty), f => f.Close());
                Assert.True(Has(seen, "Connection Exception Details"));
                dlg.Tag = null;
                seen = Ui.Answer(() => r = dlg.ShowDialog(), f => Press(f, "Cancel"));
                Assert.Equal(DialogResult.Cancel, r);
                dlg.Dispose();
            });
        }

        [Fact]
        public void ST09_DuplicateDatabasesAreListed()
        {
            fx.Ui(form =>
            {
                Assert.Null(Ui.Get<object>(form, "dbAggregator"));
                Assert.False(form.ErrorinAggregator);
                // Builds the dialog with one duplicate entry and fetches its list box; the dialog
                // is reached through the list box's parent, so the list box must sit directly on
                // the form.
                var dlg = Ui.Get<ListBox>(new MessageDialog(new[] { "LIC-1: Demo Building, Copy" }), "lstItems");
                var seen = Ui.Answer(() => ((Form)dlg.Parent).ShowDialog(), f => Press(f, "OK"));
                Assert.Contains("Duplicate databases||The following duplicates", string.Join("\n", seen));
                Assert.Contains("LIC-1: Demo Building, Copy", dlg.Items.Cast<object>());
            });
        }

        [Fact]
        public void ST10_ST12_LoginThroughTheUserButtonAndLogout()
        {
            fx.Ui(form =>
            {
                var data = Ui.Get<IDataServer>(form, "dataServer");
                // The operator's security level holds one character per member of the Features
                // enum, and its last four characters are "1011".
                var op = data.GetUserData().Tables[0].AsEnumerable().First(u => u["username"].ToString() == "operator")["securitylevel"].ToString();
                Assert.Equal(Enum.GetNames(typeof(AccessRights.Features)).Length, op.Length);
                Assert.EndsWith("1011", op);
                Assert.False(new Login(form.ProjectServer).ValidateUser(true));
                var user = new ToolStripItemClickedEventArgs(Ui.Get<ToolStripItem>(form, "tlbtnUser"));
                Exception error = null;
                // Clicking the user button while nobody is logged in opens the login dialog. The
                // deferred callback first tries a wrong password, which brings up the error
                // message, and then the correct one.
                var seen = Ui.Answer(() => Ui.Call(form, "tlStripLighting_ItemClicked", form, user), Later(f =>
                {
                    if (!(f is Login)) { f.Close(); return; }
                    try
                    {
                        Ui.Get<TextBox>(f, "txtUserName").Text = "admin";
                        Ui.Get<TextBox>(f, "txtPassword").Text = "wrong";
                        Press(f, "OK");
                        Ui.Get<TextBox>(f, "txtPassword").Text = "admin";
                        Press(f, "OK");
                    }
                    catch (Exception ex) { error = ex; f.Close(); }
                }));
                // Rethrows here so that a failure inside the dialog callback fails the test.
                if (error != null) throw error;
                Assert.Contains("Invalid user name or password", string.Join("\n", seen));
                Assert.True(Ui.Get<bool>(form, "isUserLoggedIn"));
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "mnuUsrLogout").Enabled);
                // A second click on the same button logs the user out and enables the login menu
                // item again.
                Ui.Call(form, "tlStripLighting_ItemClicked", form, user);
                Assert.False(Ui.Get<bool>(form, "isUserLoggedIn"));
                Assert.True(Ui.Get<ToolStripMenuItem>(form, "mnuUsrLogin").Enabled);
            });
        }

        [Fact]
        public void ST11_AuthenticatedOnlyIsOffAndACancelledLoginLogsNobodyIn()
        {
            fx.Ui(form =>
            {
                // Authenticated-only mode is off, so the user button and the login item stay
                // available.
                Assert.False(Convert.ToBoolean(form.ProjectServer.GetKeyValue(ProjectSettings.CONST_AllowOnlyAuthenticatedUsers)));
                Assert.True(Ui.Get<ToolStripItem>(form, "tlbtnUser").Available && Ui.Get<ToolStripItem>(form, "mnuUsrLogin").Available);
                var logged = false;
                var login = new Login(form.ProjectServer);
                login.UserLogged += (s, e) => logged = true;
                DialogResult r = DialogResult.None;
                // A cancelled login must not return OK and must not raise UserLogged.
                Ui.Answer(() => r = login.ShowDialog(), f => Press(f, "Cancel"));
                Assert.NotEqual(DialogResult.OK, r);
                Assert.False(logged);
            });
        }

        [Fact]
        public void ST14_ST19_IdleMinutesCountUnlessLockedAndKeysResetThem()
        {
            fx.Ui(form =>
            {
                var tmr = Ui.Get<System.Windows.Forms.Timer>(form, "tmrTimeout");
                Assert.True(tmr.Enabled);
                // The timeout limit matches the close-down setting, which is stored as the string
                // "60".
                Assert.Equal(60, Ui.Get<int>(form, "timeoutValue"));
                Assert.Equal("60", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASCloseDown));
                var counter = typeof(MainForm).GetField("timeoutCounter", BindingFlags.NonPublic | BindingFlags.Instance);
                counter.SetValue(form, 0);
                // While locked, a tick leaves the counter at 0; after unlocking, two ticks raise
                // it to 2, and any key press resets it to 0.
                Ui.Call(form, "LockTimeout");
                Ui.Call(form, "timer1_Tick", tmr, EventArgs.Empty);
                Assert.Equal(0, counter.GetValue(form));
                Ui.Call(form, "UnlockTimeout");
                Ui.Call(form, "timer1_Tick", tmr, EventArgs.Empty);
                Ui.Call(form, "timer1_Tick", tmr, EventArgs.Empty);
                Assert.Equal(2, counter.GetValue(form));
                Ui.Call(form, "OnKeyDown", new KeyEventArgs(Keys.A));
                Assert.Equal(0, counter.GetValue(form));
                Assert.True(tmr.Enabled);
                Assert.NotNull(Ui.Get<object>(form, "outputRules"));
            });
        }

        [Fact]
        public void ST15_ST17_StartKeysDemoModeDropInputsAndExportTool()
        {
            fx.Ui(form =>
            {
                var server = form.ProjectServer;
                Assert.False(Convert.ToBoolean(server.GetKeyValue(ProjectSettings.CONST_ASDemoMode)));
                Assert.DoesNotContain("[DEMO MODE]", form.Text);
                Assert.False(Ui.Get<ToolStripItem>(form, "tlStrpBtnDemo").Available);
                // The menu check mirrors the setting only when the stored string is exactly
                // "True".
                Assert.Equal(server.GetKeyValue(ProjectSettings.DropInputs) == "True", Ui.Get<ToolStripMenuItem>(form, "mnuOpDropInputDevice").Checked);
                Assert.StartsWith("Credits:", Ui.Get<ToolStripItem>(form, "staStrpLicense").Text);
                Assert.StartsWith("Override", Ui.Get<ToolStripItem>(form, "stastrpTimingOverride").Text);
                Assert.Equal("", Ui.Get<string>(form, "webPath"));
                Assert.False(Convert.ToBoolean(server.GetKeyValue(ProjectSettings.CONST_ASExportTool)));
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is frmExportDatabase);
                using (var export = new frmExportDatabase(form.NetworkEngine))
                {
                    // The device grid is bound to a DataTable; Refresh must reload the same number
                    // of rows.
                    var rows = ((DataTable)Ui.Get<DataGridView>(export, "grdDevices").DataSource).Rows.Cast<DataRow>().ToList();
                    Assert.Contains(rows, r => r["Device"].ToString() == "GF-DALI1" && r["Template"].ToString() == "DALI4");
                    Press(export, "Refresh");
                    Assert.Equal(rows.Count, ((DataTable)Ui.Get<DataGridView>(export, "grdDevices").DataSource).Rows.Count);
                }
            });
        }

        [Fact]
        public void ST18_UpgradePromptMarksTheProjectComplete()
        {
            fx.Ui(form =>
            {
                var server = form.ProjectServer;
                // The setting starts as COMPLETE. Clearing it lets the upgrade prompt be tested:
                // Cancel leaves it empty, and Upgrade writes COMPLETE.
                Assert.Equal("COMPLETE", server.GetKeyValue(ProjectSettings.CONST_ASUPGRADETOXML));
                try
                {
                    server.SetKeyValue(ProjectSettings.CONST_ASUPGRADETOXML, "");
                    Ui.Answer(() => new frmUpgrade(server).ShowDialog(), f => Press(f, "Cancel"));
                    Assert.Equal("", server.GetKeyValue(ProjectSettings.CONST_ASUPGRADETOXML));
                    var seen = Ui.Answer(() => new frmUpgrade(server).ShowDialog(), f => Press(f, "Upgrade"));
                    Assert.True(Has(seen, "Upgrade project|"));
                    Assert.Equal("COMPLETE", server.GetKeyValue(ProjectSettings.CONST_ASUPGRADETOXML));
                }
                finally { server.SetKeyValue(ProjectSettings.CONST_ASUPGRADETOXML, "COMPLETE"); }
            });
        }
    }
}
