/*
 * Progress window for a templated bind. Execute asks for a template folder and a spreadsheet,
 * builds the binder with this form as its log, and runs it while counting completed rows. Log
 * lines go to a read-only box that can be saved as text. A heading set by SetLogHeading is written
 * once, just before the next logged line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmTemplatedBind : Form, TemplatedBinder.iLog
    {
        private string heading;
        private int rows;
        private Label lblProgress;
        private TextBox txtLog;
        private Button btnSave;
        private Button btnClose;

        public frmTemplatedBind()
        {
            InitializeComponent();
        }

        public static void Execute(INetworkEngine net)
        {
            string folder, spreadsheet;
            using (var generate = new frmGenerateTemplate(net))
            {
                if (generate.ShowDialog() != DialogResult.OK) return;
                folder = generate.TemplateFolderPath;
                spreadsheet = generate.SpreadsheetFilename;
            }
            var frm = new frmTemplatedBind();
            TemplatedBinder binder;
            try
            {
                binder = new TemplatedBinder(folder, spreadsheet, net, frm);
            }
            catch
            {
                frm.Dispose();
                throw;
            }
            frm.Show();
            frm.Refresh();
            binder.OnTemplateCompleted = () =>
            {
                frm.rows++;
                frm.lblProgress.Text = frm.rows + " row(s) processed";
                // DoEvents lets the label repaint while Run blocks the thread that shows this
                // form.
                Application.DoEvents();
            };
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                binder.Run();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                // Close stays disabled until Run returns or throws, so the window cannot be closed
                // mid-run.
                frm.btnClose.Enabled = true;
            }
        }

        public void SetLogHeading(string heading)
        {
            this.heading = heading;
        }

        public void LogError(string msg)
        {
            write("ERROR: " + msg);
        }

        public void LogMessage(string msg)
        {
            write(msg);
        }

        private void write(string msg)
        {
            if (heading != null)
            {
                txtLog.AppendText(heading + "\r\n");
                heading = null;
            }
            txtLog.AppendText(msg + "\r\n");
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog() { Filter = "Text files (*.txt)|*.txt", DefaultExt = "txt" })
                if (dlg.ShowDialog() == DialogResult.OK)
                    System.IO.File.WriteAllText(dlg.FileName, txtLog.Text);
        }

        private void InitializeComponent()
        {
            this.lblProgress = new Label();
            this.txtLog = new TextBox();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new Point(12, 9);
            this.lblProgress.Size = new Size(400, 20);
            this.lblProgress.Text = "Binding ...";
            // 
            // txtLog
            // 
            this.txtLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLog.Location = new Point(12, 32);
            this.txtLog.Multiline = true;
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = ScrollBars.Both;
            this.txtLog.Size = new Size(560, 320);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnSave.Location = new Point(12, 360);
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.Text = "Save log";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Enabled = false;
            this.btnClose.Location = new Point(497, 360);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += (s, e) => Close();
            // 
            // frmTemplatedBind
            // 
            this.ClientSize = new Size(584, 395);
            this.Controls.AddRange(new Control[] { this.lblProgress, this.txtLog, this.btnSave, this.btnClose });
            this.Name = "frmTemplatedBind";
            this.Text = "Templated Bind";
            this.ResumeLayout(false);
        }
    }
}
