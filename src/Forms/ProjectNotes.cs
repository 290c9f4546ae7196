/*
 * Edits a free-text note kept on the project server under one fixed key. The constructor loads it
 * into a multiline box, Save writes the whole text back and closes, and Close drops any edits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class ProjectNotes : Form
    {
        private const string NotesKey = "ProjectNotes";
        private IProjectServer projectServer;
        private TextBox txtNotes;
        private Button btnSave;
        private Button btnClose;

        public ProjectNotes(IProjectServer projectServer)
        {
            InitializeComponent();
            this.projectServer = projectServer;
            Text = "Project Notes - " + projectServer.GetProjectName();
            // A missing value shows as an empty box.
            txtNotes.Text = projectServer.GetKeyValue(NotesKey) ?? "";
            // Leaves the caret at the start with no text selected.
            txtNotes.Select(0, 0);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            projectServer.SetKeyValue(NotesKey, txtNotes.Text);
            Close();
        }

        private void InitializeComponent()
        {
            this.txtNotes = new TextBox();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // txtNotes
            // 
            this.txtNotes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNotes.Location = new Point(12, 12);
            this.txtNotes.Multiline = true;
            this.txtNotes.ScrollBars = ScrollBars.Vertical;
            this.txtNotes.Size = new Size(460, 300);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new Point(316, 320);
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(397, 320);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += (s, e) => Close();
            // 
            // ProjectNotes
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(484, 355);
            this.Controls.AddRange(new Control[] { this.txtNotes, this.btnSave, this.btnClose });
            this.Name = "ProjectNotes";
            this.ResumeLayout(false);
        }
    }
}
