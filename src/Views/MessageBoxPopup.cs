/*
 * Shows failed lamps in a list, one row per message, and closes either plainly or with a snooze.
 * Setting Messages copies the given list and refills the rows. A row turns red when its module
 * matches the emergency pattern read from the project in the constructor. Snoozing sets
 * SleepDateTime from the chosen span before closing, for the caller to read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// The lamp-failure pop-up: lists the failed lamps and lets the user snooze the pop-up.
    /// With highlighting on, lamps of modules matching the project's emergency module pattern
    /// are shown in red.
    /// </summary>
    public class MessageBoxPopup : Form
    {
        /// <summary>
        /// Combo item i is snoozeChoices[i].Text, so SelectedIndex indexes this array directly.
        /// </summary>
        private static readonly (string Text, TimeSpan Span)[] snoozeChoices =
        {
            ("1 hour", TimeSpan.FromHours(1)),
            ("4 hours", TimeSpan.FromHours(4)),
            ("1 day", TimeSpan.FromDays(1)),
            ("1 week", TimeSpan.FromDays(7))
        };

        private ListView lstMessages;
        private ColumnHeader colModule;
        private ColumnHeader colLamp;
        private ColumnHeader colFailure;
        private Panel pnlButtons;
        private ComboBox cmbSnooze;
        private Button btnSnooze;
        private Button btnClose;

        private readonly bool highlightEmergencyLamps;
        private readonly string emergencyPattern;
        private List<(string, int, int)> messages = new List<(string, int, int)>();

        public MessageBoxPopup(bool highlightEmergencyLamps, IProjectServer projectServer)
        {
            this.highlightEmergencyLamps = highlightEmergencyLamps;
            // The pattern is read only when highlighting is on and a project server is given;
            // otherwise it stays null and no row turns red.
            if (highlightEmergencyLamps && projectServer != null)
                emergencyPattern = projectServer.GetKeyValue(ProjectSettings.CONST_EmergencyModuleNamePattern);
            SleepDateTime = DateTime.MinValue;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lstMessages = new ListView();
            this.colModule = new ColumnHeader();
            this.colLamp = new ColumnHeader();
            this.colFailure = new ColumnHeader();
            this.pnlButtons = new Panel();
            this.cmbSnooze = new ComboBox();
            this.btnSnooze = new Button();
            this.btnClose = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstMessages
            // 
            this.colModule.Text = "Module";
            this.colModule.Width = 170;
            this.colLamp.Text = "Lamp";
            this.colLamp.Width = 60;
            this.colFailure.Text = "Failure";
            this.colFailure.Width = 110;
            this.lstMessages.Columns.AddRange(new ColumnHeader[] { this.colModule, this.colLamp, this.colFailure });
            this.lstMessages.Dock = DockStyle.Fill;
            this.lstMessages.FullRowSelect = true;
            this.lstMessages.View = View.Details;
            this.lstMessages.Name = "lstMessages";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnSnooze);
            this.pnlButtons.Controls.Add(this.cmbSnooze);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 36;
            // 
            // cmbSnooze
            // 
            this.cmbSnooze.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSnooze.Location = new Point(8, 8);
            this.cmbSnooze.Size = new Size(100, 21);
            this.cmbSnooze.Name = "cmbSnooze";
            foreach (var choice in snoozeChoices) this.cmbSnooze.Items.Add(choice.Text);
            this.cmbSnooze.SelectedIndex = 0;
            // 
            // btnSnooze
            // 
            this.btnSnooze.Location = new Point(114, 7);
            this.btnSnooze.Size = new Size(75, 23);
            this.btnSnooze.Text = "Snooze";
            this.btnSnooze.Name = "btnSnooze";
            this.btnSnooze.Click += new EventHandler(this.btnSnooze_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Location = new Point(272, 7);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // MessageBoxPopup
            // 
            this.ClientSize = new Size(355, 240);
            this.Controls.Add(this.lstMessages);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "MessageBoxPopup";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - 365, Screen.PrimaryScreen.WorkingArea.Bottom - 250);
            this.Text = "Lamp failures";
            this.TopMost = true;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The failed lamps: module, lamp number and failure kind (1 lamp, 2 ballast).
        /// </summary>
        public List<(string, int, int)> Messages
        {
            get { return messages; }
            set
            {
                // Copies the list, so later changes to the caller's list do not show; null gives
                // an empty list.
                messages = new List<(string, int, int)>(value ?? new List<(string, int, int)>());
                fillList();
            }
        }

        /// <summary>
        /// The time until which the pop-up should stay away; DateTime.MinValue when the user did
        /// not snooze.
        /// </summary>
        public DateTime SleepDateTime { get; private set; }

        private void fillList()
        {
            lstMessages.BeginUpdate();
            lstMessages.Items.Clear();
            foreach (var message in messages)
            {
                // Kind 2 shows as a ballast failure, and any other value as a lamp failure.
                ListViewItem item = new ListViewItem(new[] { message.Item1, message.Item2.ToString(), message.Item3 == 2 ? "Ballast failure" : "Lamp failure" });
                if (isEmergency(message.Item1)) item.ForeColor = Color.Red;
                lstMessages.Items.Add(item);
            }
            lstMessages.EndUpdate();
            this.Text = "Lamp failures (" + messages.Count + ")";
        }

        private bool isEmergency(string module)
        {
            if (!highlightEmergencyLamps || string.IsNullOrWhiteSpace(emergencyPattern)) return false;
            try
            {
                // An invalid pattern or a null module throws an ArgumentException kind, which
                // counts as no match. The match is case-sensitive unless the pattern says
                // otherwise.
                return Regex.IsMatch(module, emergencyPattern);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private void btnSnooze_Click(object sender, EventArgs e)
        {
            // Example: choosing 4 hours sets the time to four hours from now. The combo box is a
            // drop-down list starting at index 0, so SelectedIndex stays a valid index.
            SleepDateTime = DateTime.Now + snoozeChoices[cmbSnooze.SelectedIndex].Span;
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing without snoozing leaves SleepDateTime unchanged.
            Close();
        }
    }
}
