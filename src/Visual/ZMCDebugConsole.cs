/*
 * Shows log lines in a read-only, unwrapped monospace text box with a Clear item on its context
 * menu. Writes from other threads are posted to the UI thread, and the box is cut back to its
 * newest half once it reaches the line limit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client.Visual
{
    /// <summary>
    /// The "Console" tool window: a read-only log of the messages the client writes.
    /// </summary>
    public class ZMCDebugConsole : UserControl
    {
        private const int MaxLines = 1000;

        private TextBox txtConsole;
        private ContextMenu contextMenuConsole;
        private MenuItem mnuClear;

        public ZMCDebugConsole()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtConsole = new TextBox();
            this.contextMenuConsole = new ContextMenu();
            this.mnuClear = new MenuItem();
            this.SuspendLayout();
            // 
            // txtConsole
            // 
            this.txtConsole.Dock = DockStyle.Fill;
            this.txtConsole.Multiline = true;
            this.txtConsole.ReadOnly = true;
            this.txtConsole.ScrollBars = ScrollBars.Both;
            this.txtConsole.WordWrap = false;
            this.txtConsole.BackColor = SystemColors.Window;
            this.txtConsole.Font = new Font(FontFamily.GenericMonospace, 8.25F);
            this.txtConsole.Name = "txtConsole";
            this.txtConsole.ContextMenu = this.contextMenuConsole;
            // 
            // contextMenuConsole
            // 
            this.contextMenuConsole.MenuItems.Add(this.mnuClear);
            this.mnuClear.Index = 0;
            this.mnuClear.Text = "Clear";
            this.mnuClear.Click += new EventHandler(this.mnuClear_Click);
            // 
            // ZMCDebugConsole
            // 
            this.Controls.Add(this.txtConsole);
            this.Name = "ZMCDebugConsole";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Appends a time-stamped line; callable from any thread. The oldest lines are dropped
        /// beyond MaxLines.
        /// </summary>
        public void WriteLine(string text)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call without waiting, so the calling thread returns
                // before the text is shown.
                this.BeginInvoke(new Action<string>(WriteLine), text);
                return;
            }
            string line = DateTime.Now.ToString("HH:mm:ss") + "  " + text;
            // Once 1000 lines are reached, only the last 500 are kept before the new line is
            // appended, so trimming happens in bursts rather than on every line.
            if (txtConsole.Lines.Length >= MaxLines)
            {
                string[] lines = txtConsole.Lines;
                txtConsole.Lines = lines.Length > MaxLines / 2 ? SubArray(lines, lines.Length - MaxLines / 2) : lines;
            }
            txtConsole.AppendText(line + Environment.NewLine);
        }

        public void Clear()
        {
            txtConsole.Clear();
        }

        private static string[] SubArray(string[] lines, int start)
        {
            string[] result = new string[lines.Length - start];
            Array.Copy(lines, start, result, 0, result.Length);
            return result;
        }

        private void mnuClear_Click(object sender, EventArgs e)
        {
            Clear();
        }
    }
}
