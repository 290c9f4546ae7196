/*
 * Drives the client's Options dialog (frmOptions) through the MainForm that the shared server
 * fixture supplies, and checks which project keys each tab writes, reads back or refuses. Each
 * test runs inside fx.Ui and opens the dialog through Settings or Open. Those helpers pass a fill
 * callback to Ui.Answer, which runs it on the dialog's message loop while every other window that
 * appears is answered automatically. The strings Ui.Answer collects come back as a list that the
 * tests search for message text. Tests that change stored keys wrap their body in Keep, which
 * snapshots the named keys and writes them back in a finally block; a few tests also restore
 * files, folders, event-log text or application settings themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Client.clientPortal;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client.Tests
{
    /// <summary>
    /// The class is in the xUnit "client" collection, so its tests run one after another and not
    /// alongside the other classes in that collection; this matters because they change and restore
    /// project keys on the fixture's server.
    /// </summary>
    [Collection("client")]
    public class OptionsTests
    {
        /// <summary>
        /// This is the collection fixture. Its Ui method runs a callback with the client's
        /// MainForm, and every test does all its work inside that callback.
        /// </summary>
        private readonly ServerFixture fx;
        /// <summary>
        /// xUnit passes in the collection's ServerFixture instance; the test class does not create
        /// it.
        /// </summary>
        public OptionsTests(ServerFixture fx) { this.fx = fx; }

        // Options > Settings (MN46); the item is disabled, so its handler is called.
        private static List<string> Settings(MainForm form, Action<frmOptions> fill, DialogResult confirm = DialogResult.Yes, string file = null, string dbName = null) =>
            Open(() => Ui.Call(form, "settingsToolStripMenuItem_Click", null, EventArgs.Empty), fill, confirm, file, dbName);

        // Runs fill on the Options dialog (closed with Cancel if fill leaves it open) and answers
        // the other dialogs: "Confirmation" boxes with confirm, file dialogs with file, the rest OK.
        private static List<string> Open(Action open, Action<frmOptions> fill, DialogResult confirm = DialogResult.Yes, string file = null, string dbName = null)
        {
            // fill runs later, inside a BeginInvoke callback on the dialog's loop, so an exception
            // it throws would not reach this method's caller by itself. The exception is parked
            // here and rethrown once Ui.Answer has returned.
            Exception error = null;
            // The callback chooses an answer by the kind of form it is given. Options dialogs get
            // fill, wait forms are left alone, input boxes get dbName, file dialogs get file, and
            // every other form gets a DialogResult.
            var seen = Ui.Answer(open, f =>
            {
                // fill is posted with BeginInvoke instead of being called directly, so it runs
                // from the dialog's message queue after the dialog has been shown and has started
                // handling messages.
                if (f is frmOptions o)
                    o.BeginInvoke(new Action(() =>
                    {
                        // Catching here guarantees the next line still runs, so a failed assertion
                        // cannot leave the modal dialog open.
                        try { fill(o); } catch (Exception ex) { error = ex; }
                        // Setting DialogResult ends ShowDialog. The two checks skip dialogs that a
                        // successful Save has already closed (tests expect OK there). A Save
                        // refused by validation leaves the result at None and the dialog visible,
                        // as with an SMTP port of "25x", so it is cancelled here.
                        if (o.Visible && o.DialogResult == DialogResult.None) o.DialogResult = DialogResult.Cancel;
                    }));
                else if (f is WaitForm) { }
                else if (f is InputBox)
                {
                    // When dbName is null, the input box keeps whatever text it already shows. OK
                    // is clicked in both cases, so the heatmap restore tests differ only in the
                    // name typed here.
                    if (dbName != null) Ui.Get<TextBox>(f, "txtInput").Text = dbName;
                    Ui.Get<Button>(f, "btnOk").PerformClick();
                }
                else if (f.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(f) is FileDialog && file != null)
                {
                    // A form counts as a common file dialog when its private "owner" field holds a
                    // FileDialog. The first editable drop-down is taken as the file-name box and
                    // gets the path, and then the button captioned "Open" is clicked. When file is
                    // null, the form falls through to the last branch and is cancelled.
                    All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    // The search uses All rather than f.Controls because the file-name box and the
                    // button sit below the dialog's top-level controls.
                    All(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }
                else
                {
                    // Picking index 0 makes OK return the first portal project. The portal test
                    // expects that project's name in the collected text and an id of "1".
                    if (f is frmSelectPortalProject) Ui.Get<ListBox>(f, "lstProjects").SelectedIndex = 0;
                    // Ticking the first database gives the backup one database to write, which
                    // matches the single .BAK file the backup test expects.
                    if (f is frmDBList) Ui.Get<CheckedListBox>(f, "lstDatabases").SetItemChecked(0, true);
                    // Boxes titled "Confirmation" get confirm: Yes by default, and tests pass No
                    // to refuse. Any other form whose collected text contains "Open" is cancelled,
                    // which covers file dialogs when no path was given. Message boxes and every
                    // remaining form get OK.
                    f.DialogResult = f.Text == "Confirmation" ? confirm : Ui.AllText(f).Contains("Open") ? DialogResult.Cancel : DialogResult.OK;
                }
            });
            // Wrapping the parked exception keeps it, with its original stack trace, as the inner
            // exception of what the test reports.
            if (error != null) throw new AggregateException(error);
            return seen;
        }

        /// <summary>
        /// The walk is depth-first and lists each control before its children, so it covers the
        /// whole tree and not just the form's direct Controls.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Looks up a member of the dialog by name through Ui.Get. Tests also use it for items that
        /// are not controls in the usual sense, such as the PowerPacks colour swatch.
        /// </summary>
        private static T Get<T>(frmOptions o, string name) => Ui.Get<T>(o, name);

        /// <summary>
        /// In WinForms, PerformClick raises Click only on a button that can be selected, meaning
        /// visible and enabled. Hidden buttons such as the heatmap Backup and Restore buttons are
        /// therefore driven through Ui.Call on their handlers instead.
        /// </summary>
        private static void Click(frmOptions o, string button) => Get<Button>(o, button).PerformClick();

        /// <summary>
        /// Tabs are selected by page name. The engineer page is selected only after the
        /// Ctrl+Shift+L handler has run.
        /// </summary>
        private static void Tab(frmOptions o, string page) => Get<TabControl>(o, "tabOptions").SelectedTab = Get<TabPage>(o, page);

        // Restores the keys after body.
        private static void Keep(MainForm form, Action body, params string[] keys)
        {
            // The values are read before body runs, in the same order as keys, and written back in
            // finally even when an assertion fails. Keys the dialog writes that are not listed
            // here are left as body leaves them.
            var old = keys.Select(k => form.ProjectServer.GetKeyValue(k)).ToArray();
            try { body(); }
            finally { for (int i = 0; i < keys.Length; i++) form.ProjectServer.SetKeyValue(keys[i], old[i]); }
        }

        /// <summary>
        /// Reads the form's "dataServer" member. Tests use it for the event log, runtime data and
        /// project-management info that the dialog reads and writes.
        /// </summary>
        private static IDataServer Data(MainForm form) => Ui.Get<IDataServer>(form, "dataServer");

        /// <summary>
        /// Opening from the Settings menu should show the General and Server tabs. The
        /// online-support page (tabPage1) and the engineer, estimation and project-management pages
        /// should be missing. The failure-description box should be preloaded from the stored key.
        /// </summary>
        [Fact]
        public void SettingsOpensWithTheTabsTheLicencesAllow()
        {
            fx.Ui(form =>
            {
                // The tab names are captured inside fill and asserted after the dialog has closed,
                // so these assertions fail on the test thread directly.
                string[] tabs = null;
                Settings(form, o =>
                {
                    tabs = Get<TabControl>(o, "tabOptions").TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
                    Assert.Equal(form.ProjectServer.GetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription), Get<TextBox>(o, "txbEMTestFailDesc").Text);
                    Click(o, "btnCancel");
                });
                Assert.Contains("tbGeneralSettings", tabs);
                Assert.Contains("tbServerSettings", tabs);
                Assert.DoesNotContain("tabPage1", tabs);
                Assert.DoesNotContain("tbEngineerSettings", tabs);
                Assert.DoesNotContain("tbEstimationSettings", tabs);
                Assert.DoesNotContain("tbProjectManagementSettings", tabs);
            });
        }

        /// <summary>
        /// LoadSettings is called on a dialog that is never shown. With the last flag true it is
        /// expected to raise a prompt asking for the project settings, and to remove every way out
        /// except Save: Cancel is disabled and the control box is hidden.
        /// </summary>
        [Fact]
        public void PromptModeAsksForSettingsAndCannotBeCancelled()
        {
            fx.Ui(form =>
            {
                // The dialog is created here rather than by the menu handler, so the test disposes
                // it itself.
                using (var o = new frmOptions())
                {
                    // Every window raised while loading is simply closed; only its text matters to
                    // this test.
                    var seen = Ui.Answer(() => o.LoadSettings(form.ProjectServer, Data(form), true, true), f => f.Close());
                    Assert.Contains(seen, s => s.Contains("Please set all the configuration and Settings for this project"));
                    Assert.False(Get<Button>(o, "btnCancel").Enabled);
                    Assert.False(o.ControlBox);
                }
            });
        }

        /// <summary>
        /// The online-support menu item opens the same dialog showing tabPage1 and not the General
        /// tab. Its three fields are saved into the ProjectServer properties and checked through
        /// them. Keep restores those properties by their literal key names.
        /// </summary>
        [Fact]
        public void OnlineSupportSavesPingFrequencyAddressAndGuid()
        {
            fx.Ui(form => Keep(form, () =>
            {
                string[] tabs = null;
                Open(() => Ui.Get<ToolStripMenuItem>(form, "mnuHeConfigureOnlineSupport").PerformClick(), o =>
                {
                    tabs = Get<TabControl>(o, "tabOptions").TabPages.Cast<TabPage>().Select(p => p.Name).ToArray();
                    // Before editing, the GUID box must already hold the current ProjectGUID.
                    Assert.Equal(form.ProjectServer.ProjectGUID, Get<TextBox>(o, "txtProjectGUID").Text);
                    Get<NumericUpDown>(o, "numPingFrequency").Value = 30;
                    Get<TextBox>(o, "txtWebAddress").Text = "http://support.example/zmc";
                    Get<TextBox>(o, "txtProjectGUID").Text = "guid-1";
                    Click(o, "btnSave");
                });
                Assert.Contains("tabPage1", tabs);
                Assert.DoesNotContain("tbGeneralSettings", tabs);
                Assert.Equal(30, form.ProjectServer.NSSPingFrequency);
                Assert.Equal("http://support.example/zmc", form.ProjectServer.NSSWebsiteAddress);
                Assert.Equal("guid-1", form.ProjectServer.ProjectGUID);
            }, "NSSPingFrequency", "NSSWebsiteAddress", "ProjectGUID"));
        }

        [Fact]
        public void GeneralTabIsSaved()
        {
            fx.Ui(form => Keep(form, () =>
            {
                Settings(form, o =>
                {
                    // These combos hold the strings "true" and "false", so the stored value is the
                    // lowercase combo text; the checkbox keys below are compared through
                    // Convert.ToBoolean, so their case does not matter.
                    Get<ComboBox>(o, "cmbhasSoundCard").SelectedItem = "true";
                    Get<ComboBox>(o, "cmbDisablePhotoCell").SelectedItem = "true";
                    Get<TextBox>(o, "txtWebPath").Text = " http://web/path ";
                    Get<CheckBox>(o, "ckbShowModulesInSubsystem1").Checked = true;
                    Get<CheckBox>(o, "HighlightEmergencyLampsCheckBox").Checked = true;
                    Get<CheckBox>(o, "chkAutoExportEMResults").Checked = true;
                    Get<ComboBox>(o, "cmbRuntimeDashboardStyle").SelectedIndex = 2;
                    Click(o, "btnSave");
                });
                var ps = form.ProjectServer;
                Assert.Equal("true", ps.GetKeyValue(ProjectSettings.CONST_ASHasSoundCardClient));
                Assert.Equal("true", ps.GetKeyValue(ProjectSettings.CONST_ASDisablePhotocellControllerOnOff));
                Assert.Equal("http://web/path", ps.GetKeyValue(ProjectSettings.CONST_ASWebPath));
                Assert.Equal("60", ps.GetKeyValue(ProjectSettings.CONST_ASCloseDown));
                Assert.True(Convert.ToBoolean(ps.GetKeyValue(ProjectSettings.CONST_ASShowModulesInSubsystem1)));
                Assert.True(Convert.ToBoolean(ps.GetKeyValue(ProjectSettings.CONST_HighlightEmergencyLamps)));
                Assert.True(Convert.ToBoolean(ps.GetKeyValue(ProjectSettings.CONST_AutoExportEmergencyReports)));
                Assert.Equal(BaseUtil.GetEnumStringList<ZMCBase.Enums.RuntimeDashboardStyle>()[2], ps.GetKeyValue(ProjectSettings.CONST_RuntimeDashboardStyle));
            }, ProjectSettings.CONST_ASHasSoundCardClient, ProjectSettings.CONST_ASDisablePhotocellControllerOnOff, ProjectSettings.CONST_ASWebPath,
               ProjectSettings.CONST_ASShowModulesInSubsystem1, ProjectSettings.CONST_HighlightEmergencyLamps, ProjectSettings.CONST_AutoExportEmergencyReports,
               ProjectSettings.CONST_RuntimeDashboardStyle));
        }

        /// <summary>
        /// Graphics settings make a round trip: they are saved, then the dialog is opened again to
        /// read them back.
        /// </summary>
        [Fact]
        public void GraphicsTabIsSavedAndReadBack()
        {
            fx.Ui(form => Keep(form, () =>
            {
                // Clearing the style key makes the dialog fall back to its default style. The test
                // expects that default to be saved as "0" and shown as "Automatic" on the second
                // open.
                form.ProjectServer.SetKeyValue(ProjectSettings.CONST_GraphicStyle, "");
                Settings(form, o =>
                {
                    // The style combo is bound to a BindingSource over KeyValuePair<int, string>
                    // pairs (id and caption), and no caption may be "Estimation".
                    Assert.DoesNotContain(((IEnumerable<KeyValuePair<int, string>>)((BindingSource)Get<ComboBox>(o, "cmbGraphicStyle").DataSource).DataSource), p => p.Value == "Estimation");
                    Get<ComboBox>(o, "cmbEnableRepeatDelay").SelectedItem = "true";
                    Get<NumericUpDown>(o, "numRepeatDelay").Value = 20000;
                    Get<NumericUpDown>(o, "numStatusTimer").Value = 7;
                    Get<TextBox>(o, "txtCustomReplace").Text = "SHADE";
                    Get<NumericUpDown>(o, "numRed").Value = 10;
                    Get<ComboBox>(o, "cmbFixedForeColor").SelectedItem = "Black";
                    Get<ComboBox>(o, "cmbgraphicBackColor").SelectedItem = "Gray";
                    Get<CheckBox>(o, "chkShowEmerFail").Checked = true;
                    Get<CheckBox>(o, "chkLogLightingCommands").Checked = true;
                    Click(o, "btnSave");
                });
                var ps = form.ProjectServer;
                // The checkbox key below is stored as "True" (bool text), while the combo-backed
                // keys hold the lowercase combo text.
                Assert.Equal("0", ps.GetKeyValue(ProjectSettings.CONST_GraphicStyle));
                Assert.Equal("true", ps.GetKeyValue(ProjectSettings.CONST_ASEnableRepeatDelay));
                Assert.Equal("7", ps.GetKeyValue(ProjectSettings.CONST_ASStatusTimer));
                Assert.Equal("SHADE", ps.GetKeyValue(ProjectSettings.CONST_ASCustomReplaceCommand));
                Assert.Equal("10", ps.GetKeyValue(ProjectSettings.CONST_ASGraphicRed));
                Assert.Equal("Black", ps.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSFIXEDFORECOLOUR));
                Assert.Equal("Gray", ps.GetKeyValue(ProjectSettings.CONST_ASGRAPHICSBACKCOLOUR));
                Assert.Equal("True", ps.GetKeyValue(ProjectSettings.CONST_ASShowEmergencyFailure));
                Assert.True(Convert.ToBoolean(ps.GetKeyValue(ProjectSettings.CONST_LogGraphicLightingCommands)));
                // The repeat delay has no key assertion above; the reopened dialog must show 20000
                // from what was saved.
                Settings(form, o =>
                {
                    Assert.Equal(20000, Get<NumericUpDown>(o, "numRepeatDelay").Value);
                    Assert.Equal("Automatic", ((KeyValuePair<int, string>)Get<ComboBox>(o, "cmbGraphicStyle").SelectedItem).Value);
                    Click(o, "btnCancel");
                });
            }, ProjectSettings.CONST_GraphicStyle, ProjectSettings.CONST_ASEnableRepeatDelay, ProjectSettings.CONST_ASRepeatDelay, ProjectSettings.CONST_ASStatusTimer,
               ProjectSettings.CONST_ASCustomReplaceCommand, ProjectSettings.CONST_ASGraphicRed, ProjectSettings.CONST_ASGRAPHICSFIXEDFORECOLOUR,
               ProjectSettings.CONST_ASGRAPHICSBACKCOLOUR, ProjectSettings.CONST_ASShowEmergencyFailure, ProjectSettings.CONST_LogGraphicLightingCommands));
        }

        /// <summary>
        /// Engineer settings are unlocked by calling the tab control's KeyDown handler with
        /// Ctrl+Shift+L, and the engineer page can then be selected.
        /// </summary>
        [Fact]
        public void EngineerTabOpensWithCtrlShiftLAndIsSaved()
        {
            fx.Ui(form => Keep(form, () =>
            {
                var seen = Settings(form, o =>
                {
                    // The handler is called directly with the keys, since no real keystroke
                    // reaches the dialog here.
                    Ui.Call(o, "tabControl1_KeyDown", Get<TabControl>(o, "tabOptions"), new KeyEventArgs(Keys.Control | Keys.Shift | Keys.L));
                    Tab(o, "tbEngineerSettings");
                    Assert.Same(Get<TabPage>(o, "tbEngineerSettings"), Get<TabControl>(o, "tabOptions").SelectedTab);
                    Tab(o, "tbGeneralSettings");
                    Get<TextBox>(o, "txtDefaultDrive").Text = "D:\\";
                    Get<ComboBox>(o, "cmbExportTool").SelectedItem = "true";
                    Get<TextBox>(o, "txttelephoneVersion").Text = "";
                    Get<TextBox>(o, "txtZebraPrinter").Text = " Zebra1 ";
                    Get<ComboBox>(o, "cmbShowMerge").SelectedItem = "true";
                    Get<CheckBox>(o, "RenameModulesCheckBox").Checked = true;
                    Get<CheckBox>(o, "AllowOnlyAuthenticatedUsersCheckBox").Checked = true;
                    Click(o, "btnSave");
                });
                // The engineer message is expected exactly twice during this session; every
                // message is checked only by its text.
                Assert.Equal(2, seen.Count(s => s.Contains("You need to be a Zalvanix Engineer")));
                var ps = form.ProjectServer;
                Assert.Equal("D:\\", ps.GetKeyValue(ProjectSettings.CONST_ASDefaultDriveClient));
                Assert.Equal("true", ps.GetKeyValue(ProjectSettings.CONST_ASExportTool));
                // An empty telephone version is expected to be stored as "0", and " Zebra1 " is
                // expected trimmed to "Zebra1".
                Assert.Equal("0", ps.GetKeyValue(ProjectSettings.CONST_ASTelephoneVersion));
                Assert.Equal("Zebra1", ps.GetKeyValue(ProjectSettings.CONST_ASZebraPrinter));
                Assert.Equal("true", ps.GetKeyValue(ProjectSettings.CONST_ASShowMerge));
                Assert.Equal("True", ps.GetKeyValue(ProjectSettings.CONST_RenameModulesEnabled));
                Assert.Equal("True", ps.GetKeyValue(ProjectSettings.CONST_AllowOnlyAuthenticatedUsers));
            }, ProjectSettings.CONST_ASDefaultDriveClient, ProjectSettings.CONST_ASExportTool, ProjectSettings.CONST_ASTelephoneVersion, ProjectSettings.CONST_ASZebraPrinter,
               ProjectSettings.CONST_ASShowMerge, ProjectSettings.CONST_RenameModulesEnabled, ProjectSettings.CONST_AllowOnlyAuthenticatedUsers));
        }

        /// <summary>
        /// The server-tab save stores numbers as their decimal text. Poll-when-bound is stored as
        /// upper-case "TRUE", and the untouched auto-commissioning flag as "FALSE".
        /// ShowLampTypeInFailures is in the Keep list because the save may write it.
        /// </summary>
        [Fact]
        public void ServerTabIsSaved()
        {
            fx.Ui(form => Keep(form, () =>
            {
                Settings(form, o =>
                {
                    Get<TextBox>(o, "txtServerDefaultDrive").Text = "E:\\";
                    Get<ComboBox>(o, "cmbHasSoundCardServer").SelectedItem = "true";
                    Get<NumericUpDown>(o, "numNvTimingDelay").Value = 3;
                    Get<NumericUpDown>(o, "numEmergencyTestNvDelay").Value = 4;
                    Get<CheckBox>(o, "chkPollWhenBound").Checked = true;
                    Get<NumericUpDown>(o, "numBackupCommandTimeOut").Value = 45;
                    Click(o, "btnSave");
                });
                var ps = form.ProjectServer;
                Assert.Equal("E:\\", ps.GetKeyValue(ProjectSettings.CONST_ASDefaultDriveServer));
                Assert.Equal("true", ps.GetKeyValue(ProjectSettings.CONST_ASHasSoundCardServer));
                Assert.Equal("3", ps.GetKeyValue(ProjectSettings.CONST_ASTimingNvDelay));
                Assert.Equal("4", ps.GetKeyValue(ProjectSettings.CONST_ASEmergencyTestNvDelay));
                Assert.Equal("TRUE", ps.GetKeyValue(ProjectSettings.CONST_PollBackgroundMSWhenBound));
                Assert.Equal("45", ps.GetKeyValue(ProjectSettings.CONST_BackupCommandTimeOut));
                Assert.Equal("FALSE", ps.GetKeyValue(ProjectSettings.CONST_EnableAutoCommissioning));
            }, ProjectSettings.CONST_ASDefaultDriveServer, ProjectSettings.CONST_ASHasSoundCardServer, ProjectSettings.CONST_ASTimingNvDelay,
               ProjectSettings.CONST_ASEmergencyTestNvDelay, ProjectSettings.CONST_PollBackgroundMSWhenBound, ProjectSettings.CONST_BackupCommandTimeOut,
               ProjectSettings.CONST_EnableAutoCommissioning, ProjectSettings.CONST_ShowLampTypeInFailures));
        }

        /// <summary>
        /// Saving runtime version 1 raises a confirmation about deleting runtime offsets. Answering
        /// No must leave the version at "2" and the runtime data row count as it was. Nothing
        /// changes, so Keep is not used.
        /// </summary>
        [Fact]
        public void RuntimeVersionOneNeedsConfirmation()
        {
            fx.Ui(form =>
            {
                int offsets = Data(form).GetRunTimeDataExt().Rows.Count;
                var seen = Settings(form, o => { Get<NumericUpDown>(o, "numRuntimeVersion").Value = 1; Click(o, "btnSave"); }, DialogResult.No);
                Assert.Contains(seen, s => s.Contains("Runtime Offsets and lamp changes done using new version will be deleted. Are you sure?"));
                Assert.Equal("2", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_RuntimeVersion));
                Assert.Equal(offsets, Data(form).GetRunTimeDataExt().Rows.Count);
            });
        }

        /// <summary>
        /// The lamp-type box can be ticked only while the runtime version is 2. Changing the
        /// numeric control to 1, without saving, makes a later tick bounce back with a single
        /// message.
        /// </summary>
        [Fact]
        public void LampTypeInFailuresNeedsRuntimeVersionTwo()
        {
            fx.Ui(form =>
            {
                bool kept = false, refused = true;
                var seen = Settings(form, o =>
                {
                    var box = Get<CheckBox>(o, "ShowLampTypeCheckBox");
                    box.Checked = true;
                    kept = box.Checked;
                    // The box is unticked first so that the later tick is a real change; setting
                    // Checked to its current value raises no CheckedChanged, so the version rule
                    // would not be tested.
                    box.Checked = false;
                    Get<NumericUpDown>(o, "numRuntimeVersion").Value = 1;
                    box.Checked = true;
                    refused = !box.Checked;
                    Click(o, "btnCancel");
                });
                Assert.True(kept);
                Assert.True(refused);
                Assert.Single(seen, s => s.Contains("Only allowed when runtime version is 2"));
            });
        }

        /// <summary>
        /// Ticking auto commissioning asks first, and answering No leaves the box unticked.
        /// </summary>
        [Fact]
        public void AutoCommissioningAsksBeforeTicking()
        {
            fx.Ui(form =>
            {
                bool ticked = true;
                var seen = Settings(form, o =>
                {
                    Get<CheckBox>(o, "EnableAutoCommissioningCheckBox").Checked = true;
                    ticked = Get<CheckBox>(o, "EnableAutoCommissioningCheckBox").Checked;
                    Click(o, "btnCancel");
                }, DialogResult.No);
                Assert.Contains(seen, s => s.Contains("Enabling auto commissioning will close the client. Do you want to continue?"));
                Assert.False(ticked);
                // A missing key is treated as off, as "FALSE" is.
                Assert.Equal("FALSE", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_EnableAutoCommissioning) ?? "FALSE");
            });
            // A stored setting that cannot be loaded is reported, and the box still asks.
            fx.Ui(form => Keep(form, () =>
            {
                // The stored status timer is set to "-5", which the test expects the dialog to
                // report as a load failure. Keep restores the key afterwards.
                form.ProjectServer.SetKeyValue(ProjectSettings.CONST_ASStatusTimer, "-5");
                var seen = Settings(form, o =>
                {
                    Get<CheckBox>(o, "EnableAutoCommissioningCheckBox").Checked = true;
                    Click(o, "btnCancel");
                }, DialogResult.No);
                Assert.Contains(seen, s => s.Contains("The stored settings could not all be loaded"));
                Assert.Contains(seen, s => s.Contains("Enabling auto commissioning will close the client. Do you want to continue?"));
            }, ProjectSettings.CONST_ASStatusTimer));
        }

        /// <summary>
        /// Saving a new failure description trims it and rewrites matching event-log titles. The
        /// finally block rewrites the titles back and restores the key even if an assertion fails.
        /// </summary>
        [Fact]
        public void FailureDescriptionIsSavedAndRewritesTheEventLog()
        {
            fx.Ui(form =>
            {
                var data = Data(form);
                string old = form.ProjectServer.GetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription);
                // The entry's title is "Functional test " plus the current description, so the
                // save has a title to rewrite. For example, with " Battery dead " the title
                // becomes "Functional test Battery dead".
                data.AddEventLogEntry((int)DataServer.EventLogItemCategory.EmergencyTest, 0, "Functional test " + old, "OP11 fitting", 0, false);
                try
                {
                    Settings(form, o => { Get<TextBox>(o, "txbEMTestFailDesc").Text = " Battery dead "; Click(o, "btnSave"); });
                    Assert.Equal("Battery dead", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription));
                    Assert.Contains(data.GetEventLog().Rows.Cast<System.Data.DataRow>(), r => (string)r["title"] == "Functional test Battery dead");
                }
                finally
                {
                    data.UpdateEMTestResultTextInEventlog("Battery dead", old);
                    form.ProjectServer.SetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription, old);
                }
            });
        }

        /// <summary>
        /// The SMTP fields are loaded when the e-mail tab is entered, and are saved only after they
        /// are edited.
        /// </summary>
        [Fact]
        public void SmtpSettingsAreLoadedAndSavedWhenEdited()
        {
            fx.Ui(form => Keep(form, () =>
            {
                string host = null;
                var seen = Settings(form, o =>
                {
                    Tab(o, "tabEMail");
                    // The tab's Enter handler is called explicitly so its loading runs; selecting
                    // the tab from code does not move focus into it.
                    Ui.Call(o, "tabEMail_Enter", o, EventArgs.Empty);
                    host = Get<TextBox>(o, "txtSmtpHost").Text;
                    Get<TextBox>(o, "txtSmtpHost").Text = "mail.example";
                    Get<TextBox>(o, "txtSmtpPort").Text = "25x";
                    Click(o, "btnSave");
                    // The port "25x" is refused with a message and the dialog stays open. The
                    // second Save, with 2525 and SSL ticked, goes through.
                    Assert.True(o.Visible);
                    Get<TextBox>(o, "txtSmtpPort").Text = "2525";
                    Get<CheckBox>(o, "chkEmlSSL").Checked = true;
                    Click(o, "btnSave");
                });
                // "localhost" is the host the test expects the Enter handler to show before any
                // edit.
                Assert.Equal("localhost", host);
                Assert.Contains(seen, s => s.Contains("The SMTP port must be a whole number."));
                var mail = form.ProjectServer.GetEMailSettings();
                Assert.Equal("mail.example", mail.Host);
                Assert.Equal(2525, mail.Port);
                Assert.True(mail.EnableSsl);
            }, ProjectSettings.EMAIL_HOST, ProjectSettings.EMAIL_PORT, ProjectSettings.EMAIL_ENABLE_SSL, ProjectSettings.EMAIL_SENDER,
               ProjectSettings.EMAIL_USERNAME, ProjectSettings.EMAIL_PASSWORD));
        }

        /// <summary>
        /// Ticking the emergency-report e-mail option enables the address box and the Browse
        /// button. Browse raises a file dialog that Open answers with the temp letter's path, and
        /// the save stores that exact path.
        /// </summary>
        [Fact]
        public void EmergencyReportsEmailFieldsAreEnabledAndSaved()
        {
            fx.Ui(form => Keep(form, () =>
            {
                string letter = Path.Combine(Path.GetTempPath(), "op13-letter.txt");
                File.WriteAllText(letter, "Dear customer");
                bool enabled = false;
                Settings(form, o =>
                {
                    Tab(o, "tabEMail");
                    Get<CheckBox>(o, "EnableEmergencyReportsEmailCheckBox").Checked = true;
                    enabled = Get<TextBox>(o, "EmergencyReportsEmailAddressTextBox").Enabled && Get<Button>(o, "BrowseButton").Enabled;
                    Get<TextBox>(o, "EmergencyReportsEmailAddressTextBox").Text = "fm@demo.example";
                    Get<TextBox>(o, "EmailSubjectTextBox").Text = "EM reports";
                    Click(o, "BrowseButton");
                    Click(o, "btnSave");
                }, file: letter);
                Assert.True(enabled);
                var ps = form.ProjectServer;
                Assert.Equal("True", ps.GetKeyValue(ProjectSettings.CONST_EnableEmailingEmergencyReports));
                Assert.Equal("fm@demo.example", ps.GetKeyValue(ProjectSettings.CONST_EmailAddressesEmergencyReports));
                Assert.Equal("EM reports", ps.GetKeyValue(ProjectSettings.CONST_EmailSubjectEmergencyReports));
                Assert.Equal(letter, ps.GetKeyValue(ProjectSettings.CONST_EmailCoverLetterEmergencyReports));
            }, ProjectSettings.CONST_EnableEmailingEmergencyReports, ProjectSettings.CONST_EmailAddressesEmergencyReports,
               ProjectSettings.CONST_EmailSubjectEmergencyReports, ProjectSettings.CONST_EmailCoverLetterEmergencyReports));
        }

        /// <summary>
        /// An alert key holds its minutes when ticked and "-1" when off. Lamp is ticked with 15, so
        /// it stores "15". Device is ticked without editing its minutes, so it stores "0". Ballast
        /// is not ticked and stays "-1".
        /// </summary>
        [Fact]
        public void FailureAlertsSaveTheirMinutes()
        {
            fx.Ui(form => Keep(form, () =>
            {
                // The value -2 is never shown by the control, so the later assertion of 0 proves
                // it was really read from the control.
                decimal start = -2;
                Settings(form, o =>
                {
                    Tab(o, "tbTrackEmailFailureSettings");
                    Get<CheckBox>(o, "LampFailureCheckBox").Checked = true;
                    start = Get<NumericUpDown>(o, "LampFailureTimeDiffNumericUpDown").Value;
                    Get<NumericUpDown>(o, "LampFailureTimeDiffNumericUpDown").Value = 15;
                    Get<CheckBox>(o, "DeviceFailureCheckBox").Checked = true;
                    Click(o, "btnSave");
                });
                Assert.Equal(0, start);
                var ps = form.ProjectServer;
                Assert.Equal("15", ps.GetKeyValue(ProjectSettings.CONST_EmailLampFailure));
                Assert.Equal("0", ps.GetKeyValue(ProjectSettings.CONST_EmailDeviceFailure));
                Assert.Equal("-1", ps.GetKeyValue(ProjectSettings.CONST_EmailBallastFailure));
                // Nothing ticked: every alert is stored off.
                Settings(form, o =>
                {
                    Tab(o, "tbTrackEmailFailureSettings");
                    Get<CheckBox>(o, "LampFailureCheckBox").Checked = false;
                    Get<CheckBox>(o, "DeviceFailureCheckBox").Checked = false;
                    Click(o, "btnSave");
                });
                Assert.Equal("-1", ps.GetKeyValue(ProjectSettings.CONST_EmailLampFailure));
                Assert.Equal("-1", ps.GetKeyValue(ProjectSettings.CONST_EmailDeviceFailure));
            }, ProjectSettings.CONST_EmailLampFailure, ProjectSettings.CONST_EmailDeviceFailure, ProjectSettings.CONST_EmailBallastFailure,
               ProjectSettings.CONST_EmailLocalControlFailure));
        }

        /// <summary>
        /// The Estimation folder and the PD-range key are checked on a dialog loaded directly with
        /// prompt mode off. The save must mark the estimation settings dirty and update both the
        /// static folder and the persisted EstimationItemPath. The PD-range key must remain "True".
        /// </summary>
        [Fact]
        public void EstimationFolderAndPdRangeBehindTheirLicences()
        {
            fx.Ui(form => Keep(form, () =>
            {
                var settings = Properties.Settings.Default;
                // Both assertions compare against this exact string, which is the temp path
                // without a trailing '/'.
                string oldPath = EstimationView.Estimation_Item_Folder_Path, folder = Path.GetTempPath().TrimEnd('/');
                form.ProjectServer.SetKeyValue(ProjectSettings.CONST_UsePDRangeShape, "True");
                bool dirty = false;
                try
                {
                    // The Estimation licence (refused) would have set the current folder here.
                    using (var o = new frmOptions())
                    {
                        o.LoadSettings(form.ProjectServer, Data(form), true, false);
                        // The private field is written after LoadSettings so loading cannot
                        // replace it. The value differs from the folder typed next, so Save sees a
                        // change.
                        typeof(frmOptions).GetField("_EstimationItemFolderPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, "/no/such/folder");
                        Get<TextBox>(o, "txbEstFolderPath").Text = folder;
                        // Open shows the already-built dialog. The handler recognises it as an
                        // frmOptions and queues the Save click on it.
                        Open(() => o.ShowDialog(), f => Click(f, "btnSave"));
                        dirty = o.IsEstimationSettingDirty;
                    }
                    Assert.True(dirty);
                    Assert.Equal(folder, EstimationView.Estimation_Item_Folder_Path);
                    // A new Settings instance loads from the stored configuration, so this checks
                    // that the path was saved and not only set in memory.
                    Assert.Equal(folder, new Properties.Settings().EstimationItemPath);
                    Assert.Equal("True", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_UsePDRangeShape));
                }
                finally
                {
                    // The static folder goes back to the value read before the dialog. A fresh
                    // Settings object is then saved with the path taken from Settings.Default.
                    EstimationView.Estimation_Item_Folder_Path = oldPath;
                    var s = new Properties.Settings { EstimationItemPath = settings.EstimationItemPath };
                    s.Save();
                }
            }, ProjectSettings.CONST_UsePDRangeShape));
        }

        /// <summary>
        /// The project-management contact boxes stay read-only while the project name is empty and
        /// unlock once a name is typed. Saving must leave the stored project-management info
        /// unchanged, which is compared through its XML.
        /// </summary>
        [Fact]
        public void ProjectManagementDetailsUnlockByNameAndStayBehindTheLicence()
        {
            fx.Ui(form =>
            {
                var before = Data(form).GetProjectManagementInfo().GetXml();
                bool locked = false, unlocked = false;
                Settings(form, o =>
                {
                    Get<TextBox>(o, "ProjectNameTextBox").Text = "";
                    locked = Get<TextBox>(o, "EmailTextBox").ReadOnly;
                    Get<TextBox>(o, "ProjectNameTextBox").Text = "OP16 project";
                    unlocked = !Get<TextBox>(o, "EmailTextBox").ReadOnly && !Get<TextBox>(o, "PhoneTextBox").ReadOnly;
                    Get<TextBox>(o, "CustomerNameTextBox").Text = "OP16 customer";
                    Click(o, "btnSave");
                });
                Assert.True(locked);
                Assert.True(unlocked);
                Assert.Equal(before, Data(form).GetProjectManagementInfo().GetXml());
            });
        }

        /// <summary>
        /// With engineer settings unlocked, the portal button shows the project list, and Open
        /// picks the first entry. The box then reports the connection. A second click must leave
        /// the same text, and the project id "1" must be stored.
        /// </summary>
        [Fact]
        public void ClientPortalProjectIsPickedThenReconnected()
        {
            fx.Ui(form => Keep(form, () =>
            {
                string first = null, second = null;
                var seen = Settings(form, o =>
                {
                    Ui.Call(o, "tabControl1_KeyDown", Get<TabControl>(o, "tabOptions"), new KeyEventArgs(Keys.Control | Keys.Shift | Keys.L));
                    Tab(o, "tbEngineerSettings");
                    Click(o, "clientPortalButton");
                    first = Get<TextBox>(o, "clientPortalProjectTextbox").Text;
                    Click(o, "clientPortalButton");
                    second = Get<TextBox>(o, "clientPortalProjectTextbox").Text;
                    Click(o, "btnCancel");
                });
                Assert.Contains(seen, s => s.Contains("Demo Building commissioning"));
                Assert.StartsWith("Connected to Demo Building commissioning", first);
                Assert.Equal(first, second);
                Assert.Equal("1", form.ProjectServer.GetKeyValue("PortalProjectId"));
            }, "PortalProjectId", "PortalDatabaseName", "PortalCommissioning"));
        }

        /// <summary>
        /// The portal keys are preset, and both key presses are sent, Ctrl+Shift+L first. The clear
        /// button must then show "Not connected" and store an empty project id.
        /// </summary>
        [Fact]
        public void ClearPortalLinkWithCtrlShiftU()
        {
            fx.Ui(form => Keep(form, () =>
            {
                form.ProjectServer.SetKeyValue("PortalProjectId", "1");
                form.ProjectServer.SetKeyValue("PortalDatabaseName", "DemoBuilding");
                string status = null;
                Settings(form, o =>
                {
                    var tabs = Get<TabControl>(o, "tabOptions");
                    Ui.Call(o, "tabControl1_KeyDown", tabs, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.L));
                    Ui.Call(o, "tabControl1_KeyDown", tabs, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.U));
                    Tab(o, "tbEngineerSettings");
                    Click(o, "clearPortalButton");
                    status = Get<TextBox>(o, "clientPortalProjectTextbox").Text;
                    Click(o, "btnCancel");
                });
                Assert.Equal("Not connected", status);
                Assert.Equal("", form.ProjectServer.GetKeyValue("PortalProjectId"));
            }, "PortalProjectId", "PortalDatabaseName", "PortalCommissioning"));
        }

        /// <summary>
        /// On the IP modules page the heatmap server box is hidden. Setting Text on it still works,
        /// and the save stores that text. Testing an API key that the service does not accept must
        /// report the failure message.
        /// </summary>
        [Fact]
        public void HeatmapKeysAreSavedAndTested()
        {
            fx.Ui(form => Keep(form, () =>
            {
                bool serverShown = true;
                var seen = Settings(form, o =>
                {
                    Tab(o, "tbIPModules");
                    serverShown = Get<TextBox>(o, "txtHeatmapServer").Visible;
                    Get<TextBox>(o, "txtHeatmapApiKey").Text = "OP19-KEY";
                    Click(o, "btnApiKeyTest");
                    Get<TextBox>(o, "txtHeatmapServer").Text = "OP19-KEY";
                    Click(o, "btnSave");
                });
                Assert.False(serverShown);
                Assert.Contains(seen, s => s.Contains("The API key test failed"));
                Assert.Equal("OP19-KEY", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_HeatmapAPIKey));
                Assert.Equal("OP19-KEY", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_HeatmapServerKey));
            }, ProjectSettings.CONST_HeatmapAPIKey, ProjectSettings.CONST_HeatmapServerKey));
        }

        /// <summary>
        /// Each run uses a new folder (a GUID in "N" form) so no earlier .BAK file can exist. The
        /// first backup call writes one file for the database Open ticks. The second call into the
        /// same folder must be refused because that file now exists.
        /// </summary>
        [Fact]
        public void HeatmapBackupRefusesAnExistingFile()
        {
            fx.Ui(form =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "op20-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // Behind the IPFlowRateMetering licence (the Backup row is hidden): the folder a
                // first click would have asked for.
                var seen = Settings(form, o =>
                {
                    // The folder is set in the private field, standing in for the folder the
                    // hidden Backup button's first click would ask for.
                    typeof(frmOptions).GetField("heatMapFolderPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, folder);
                    Ui.Call(o, "BackupDbButton_Click", o, EventArgs.Empty);
                    Ui.Call(o, "BackupDbButton_Click", o, EventArgs.Empty);
                    Click(o, "btnCancel");
                });
                Assert.Single(Directory.GetFiles(folder, "DemoBuilding_Heatmap_*.BAK"));
                Assert.Contains(seen, s => s.Contains("Backed up 1 database(s) to " + folder));
                Assert.Contains(seen, s => s.Contains("already exists. Please select another folder"));
                Directory.Delete(folder, true);
            });
        }

        /// <summary>
        /// A heatmap backup is made first. Restoring it while the original database exists asks
        /// about renaming. Both runs answer Confirmation boxes No and differ only in the name typed
        /// into the input box; only the second run, given "OP21_Heatmap", is expected to restore.
        /// </summary>
        [Fact]
        public void HeatmapRestoreAsksToRenameAnExistingDatabase()
        {
            fx.Ui(form =>
            {
                string folder = Path.Combine(Path.GetTempPath(), "op21-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // bak is null when PerformHeatMapBackup returns null; otherwise it is the first
                // file in the new folder, which is the backup just made.
                string bak = form.ProjectServer.PerformHeatMapBackup(folder, new List<string> { "DemoBuilding_Heatmap" }) == null ? null : Directory.GetFiles(folder)[0];
                // Behind the IPFlowRateMetering licence: the Restore row is hidden.
                var refused = Settings(form, o => { Ui.Call(o, "RestoreDbButton_Click", o, EventArgs.Empty); Click(o, "btnCancel"); }, DialogResult.No, bak);
                Assert.Contains(refused, s => s.Contains("Database: DemoBuilding_Heatmap already exists. Do you want to rename the database"));
                Assert.DoesNotContain(refused, s => s.Contains("Restored"));
                var done = Settings(form, o => { Ui.Call(o, "RestoreDbButton_Click", o, EventArgs.Empty); Click(o, "btnCancel"); }, DialogResult.No, bak, "OP21_Heatmap");
                Assert.Contains(done, s => s.Contains("Restored DemoBuilding_Heatmap as OP21_Heatmap"));
                Assert.Contains("OP21_Heatmap", form.ProjectServer.GetHeatMapDBList());
                Directory.Delete(folder, true);
            });
        }

        /// <summary>
        /// A manual NSS ping from the online-support dialog must add exactly one event-log row,
        /// titled "NSS ping (manual)".
        /// </summary>
        [Fact]
        public void NssTestPingIsSent()
        {
            fx.Ui(form =>
            {
                int before = Data(form).GetEventLog().Rows.Count;
                Open(() => Ui.Get<ToolStripMenuItem>(form, "mnuHeConfigureOnlineSupport").PerformClick(), o => { Click(o, "btnPing"); Click(o, "btnCancel"); });
                var log = Data(form).GetEventLog().Rows.Cast<System.Data.DataRow>().ToList();
                Assert.Equal(before + 1, log.Count);
                Assert.Contains(log, r => (string)r["title"] == "NSS ping (manual)");
            });
        }

        /// <summary>
        /// With a web address that does not exist, the Go button must report "Cannot open" followed
        /// by that address, which Open collects.
        /// </summary>
        [Fact]
        public void GotoAddressOpensTheWebAddress()
        {
            fx.Ui(form =>
            {
                var seen = Open(() => Ui.Get<ToolStripMenuItem>(form, "mnuHeConfigureOnlineSupport").PerformClick(), o =>
                {
                    Assert.Equal("Go", Get<Button>(o, "btnGotoAddress").Text);
                    Get<TextBox>(o, "txtWebAddress").Text = "/no/such/nss/page.html";
                    Click(o, "btnGotoAddress");
                    Click(o, "btnCancel");
                });
                Assert.Contains(seen, s => s.Contains("Cannot open /no/such/nss/page.html"));
            });
        }

        /// <summary>
        /// Browsing to a manual file and saving stores its path and makes the main form's manual
        /// toolbar button available; clearing the box and saving hides it again. The button's
        /// availability is restored in finally.
        /// </summary>
        [Fact]
        public void ManualPathShowsTheManualButton()
        {
            fx.Ui(form => Keep(form, () =>
            {
                string manual = Path.Combine(Path.GetTempPath(), "op24-manual.pdf");
                File.WriteAllText(manual, "manual");
                var button = Ui.Get<ToolStripButton>(form, "ManualToolStripButton");
                bool was = button.Available;
                try
                {
                    Settings(form, o => { Tab(o, "tbGeneralSettings"); Click(o, "BrowseManualButton"); Click(o, "btnSave"); }, file: manual);
                    Assert.Equal(manual, form.ProjectServer.GetKeyValue(ProjectSettings.CONST_OAndMManual));
                    Assert.True(button.Available);
                    Settings(form, o => { Get<TextBox>(o, "ManualTextBox").Text = ""; Click(o, "btnSave"); });
                    Assert.False(button.Available);
                }
                finally { button.Available = was; }
            }, ProjectSettings.CONST_OAndMManual));
        }

        /// <summary>
        /// Ticking the colour option enables the chooser. The swatch colour is set before the
        /// chooser is clicked, and the test expects the click to leave it unchanged. Save stores
        /// ToArgb() as text; FromArgb(255, 10, 20, 30) is 0xFF0A141E, stored as "-16116706".
        /// Unticking and saving stores "".
        /// </summary>
        [Fact]
        public void ContentBackgroundColourIsSavedAsArgb()
        {
            fx.Ui(form => Keep(form, () =>
            {
                bool chooser = false;
                int argb = 0;
                Settings(form, o =>
                {
                    Tab(o, "tbGraphicSettings");
                    Get<CheckBox>(o, "chkEnableColour").Checked = true;
                    chooser = Get<Button>(o, "btnChooseColour").Enabled;
                    Get<Microsoft.VisualBasic.PowerPacks.RectangleShape>(o, "rectColorSwatch").FillColor = System.Drawing.Color.FromArgb(255, 10, 20, 30);
                    Click(o, "btnChooseColour");
                    argb = Get<Microsoft.VisualBasic.PowerPacks.RectangleShape>(o, "rectColorSwatch").FillColor.ToArgb();
                    Click(o, "btnSave");
                });
                Assert.True(chooser);
                Assert.Equal(System.Drawing.Color.FromArgb(255, 10, 20, 30).ToArgb(), argb);
                Assert.Equal(argb.ToString(), form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASCommonBackgroundColour));
                Settings(form, o => { Get<CheckBox>(o, "chkEnableColour").Checked = false; Click(o, "btnSave"); });
                Assert.Equal("", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASCommonBackgroundColour));
            }, ProjectSettings.CONST_ASCommonBackgroundColour));
        }

        /// <summary>
        /// Save must set DialogResult.OK, and the main form then rereads the settings. A close-down
        /// of 0 disables its timeout timer and 60 enables it again. The form's shapeCreator member
        /// must still be a ShapeCreator afterwards.
        /// </summary>
        [Fact]
        public void SaveReturnsOkAndTheCallerRereadsTheSettings()
        {
            fx.Ui(form => Keep(form, () =>
            {
                var timer = Ui.Get<Timer>(form, "tmrTimeout");
                DialogResult result = DialogResult.None;
                Settings(form, o => { Get<NumericUpDown>(o, "numCloseDown").Value = 0; Click(o, "btnSave"); result = o.DialogResult; });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("0", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASCloseDown));
                Assert.False(timer.Enabled);
                Assert.IsType<Zalvanix.ZMC.Graphics.ShapeCreator>(Ui.Get<object>(form, "shapeCreator"));
                Settings(form, o => { Get<NumericUpDown>(o, "numCloseDown").Value = 60; Click(o, "btnSave"); });
                Assert.True(timer.Enabled);
            }, ProjectSettings.CONST_ASCloseDown));
        }

        /// <summary>
        /// Cancel discards edits, here the web path. A default the dialog wrote while opening
        /// stays, however: the printer key, set to null before opening, is expected to read ""
        /// afterwards.
        /// </summary>
        [Fact]
        public void CancelKeepsOnlyTheDefaultsWrittenAtOpen()
        {
            fx.Ui(form => Keep(form, () =>
            {
                form.ProjectServer.SetKeyValue(ProjectSettings.CONST_ASZebraPrinter, null);
                string web = form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASWebPath);
                Settings(form, o => { Get<TextBox>(o, "txtWebPath").Text = "changed"; Click(o, "btnCancel"); });
                Assert.Equal(web, form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASWebPath));
                Assert.Equal("", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_ASZebraPrinter));
            }, ProjectSettings.CONST_ASZebraPrinter));
        }

        /// <summary>
        /// Each address is checked when the box is left, so the Leave handler is called after each
        /// text. Across the three texts exactly one "Invalid email address" message is expected.
        /// </summary>
        [Fact]
        public void ProjectEmailAddressIsValidated()
        {
            fx.Ui(form =>
            {
                var seen = Settings(form, o =>
                {
                    var mail = Get<TextBox>(o, "EmailTextBox");
                    foreach (var text in new[] { "contact@demo", "fm.team@demo-estates.co.uk", "" })
                    {
                        mail.Text = text;
                        Ui.Call(o, "EmailTextBox_Leave", mail, EventArgs.Empty);
                    }
                    Click(o, "btnCancel");
                });
                Assert.Single(seen, s => s.Contains("Invalid email address"));
            });
        }

        /// <summary>
        /// A description that is only spaces is refused as empty, and "Test Passed" is refused
        /// because another EM-test status uses it. The dialog must stay open with the General tab
        /// selected, even though the Server tab was chosen, and the stored key must be unchanged.
        /// </summary>
        [Fact]
        public void FailureDescriptionMustBeFilledAndNotUsedByOtherStatuses()
        {
            fx.Ui(form =>
            {
                bool open = false;
                string old = form.ProjectServer.GetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription);
                var seen = Settings(form, o =>
                {
                    Tab(o, "tbServerSettings");
                    Get<TextBox>(o, "txbEMTestFailDesc").Text = "  ";
                    Click(o, "btnSave");
                    Get<TextBox>(o, "txbEMTestFailDesc").Text = "Test Passed";
                    Click(o, "btnSave");
                    open = o.Visible && o.DialogResult == DialogResult.None;
                    Assert.Same(Get<TabPage>(o, "tbGeneralSettings"), Get<TabControl>(o, "tabOptions").SelectedTab);
                    Click(o, "btnCancel");
                });
                Assert.True(open);
                Assert.Contains(seen, s => s.Contains("EM Test Failure Description field can not be empty."));
                Assert.Contains(seen, s => s.Contains("Description is being used for other statuses of EM test."));
                Assert.Equal(old, form.ProjectServer.GetKeyValue(ProjectSettings.CONST_EmergencyTestFailureDescription));
            });
        }

        /// <summary>
        /// With the SMTP host empty, ticking the ballast alert is refused with a message to
        /// complete the e-mail settings, and the box stays unticked. The lamp alert preset to "5"
        /// is expected to be stored off ("-1") even though the dialog was cancelled.
        /// </summary>
        [Fact]
        public void FailureAlertsNeedCompleteSmtpSettings()
        {
            fx.Ui(form => Keep(form, () =>
            {
                form.ProjectServer.SetKeyValue(ProjectSettings.CONST_EmailLampFailure, "5");
                form.ProjectServer.SetKeyValue(ProjectSettings.EMAIL_HOST, "");
                bool ticked = true;
                var seen = Settings(form, o =>
                {
                    Tab(o, "tbTrackEmailFailureSettings");
                    Get<CheckBox>(o, "BallastFailureCheckBox").Checked = true;
                    ticked = Get<CheckBox>(o, "BallastFailureCheckBox").Checked;
                    Click(o, "btnCancel");
                });
                Assert.Contains(seen, s => s.Contains("Please update email settings in email tab"));
                Assert.False(ticked);
                Assert.Equal("-1", form.ProjectServer.GetKeyValue(ProjectSettings.CONST_EmailLampFailure));
            }, ProjectSettings.EMAIL_HOST, ProjectSettings.CONST_EmailLampFailure, ProjectSettings.CONST_EmailBallastFailure,
               ProjectSettings.CONST_EmailDeviceFailure, ProjectSettings.CONST_EmailLocalControlFailure));
        }
    }
}
