// Stands in for the maker's Zalvanix.ZMC.Base.WaitForm (small "please wait" form; WaitFor runs work behind it).
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Base
{
    /// <summary>
    /// Runs work on a worker thread, showing the form only if it outlasts the delay; a 50 ms timer
    /// copies feedback text and closes the form when the thread ends; work exceptions rethrow to
    /// the caller.
    /// </summary>
    public class WaitForm : Form
    {
        private Label lblReason;

        public WaitForm() : this("Please wait...")
        {
        }

        public WaitForm(string reason)
        {
            InitializeComponent();
            Reason = reason;
        }

        public string Reason
        {
            get => lblReason.Text;
            set => lblReason.Text = string.IsNullOrEmpty(value) ? "Please wait..." : value;
        }

        public static void WaitFor(string reason, Action work)
        {
            WaitFor(reason, feedback => work(), 0);
        }

        // Runs the work on a worker thread; the modal form appears once the work has taken
        // longer than showAfterMs, shows the latest feedback text and closes when it ends.
        public static void WaitFor(string reason, Action<Action<string>> work, int showAfterMs)
        {
            Exception error = null;
            string feedbackText = null;
            var worker = new Thread(() =>
            {
                try { work(text => feedbackText = text); }
                catch (Exception ex) { error = ex; }
            });
            worker.IsBackground = true;
            worker.Start();

            if (!worker.Join(Math.Max(0, showAfterMs)))
            {
                using (var form = new WaitForm(reason))
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        if (feedbackText != null && form.Reason != feedbackText) form.Reason = feedbackText;
                        if (!worker.IsAlive)
                        {
                            timer.Stop();
                            form.DialogResult = DialogResult.OK;
                        }
                    };
                    form.Shown += (s, e) => timer.Start();
                    form.ShowDialog();
                }
                worker.Join();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void InitializeComponent()
        {
            this.lblReason = new Label();
            this.SuspendLayout();
            this.lblReason.Dock = DockStyle.Fill;
            this.lblReason.TextAlign = ContentAlignment.MiddleCenter;
            this.lblReason.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.lblReason.Name = "lblReason";
            this.ClientSize = new Size(320, 80);
            this.Controls.Add(this.lblReason);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Please wait";
            this.Name = "WaitForm";
            this.Cursor = Cursors.WaitCursor;
            this.ResumeLayout(false);
        }
    }
}
