// Stands in for the maker's Zalvanix.ZMC.Base.frmSplash (start-up splash with progress text, on its own UI thread).
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Base
{
    /// <summary>
    /// Runs a top-most splash on its own STA thread, returning once it is shown; Message and Hide
    /// marshal to that thread, Hide closes the form and ends its loop, and Escape raises
    /// EscapeKeyPressed only while enabled.
    /// </summary>
    public class frmSplash : Form
    {
        private Label lblTitle;
        private Label lblMessage;
        private volatile bool escapeEnabled;

        public event EventHandler EscapeKeyPressed;

        public frmSplash()
        {
            InitializeComponent();
        }

        public static frmSplash GetSplashOnOwnThread(EventHandler escapeKeyPressed)
        {
            // Mono's WindowsFormsSynchronizationContext posts to the thread that first creates one;
            // creating it here keeps BackgroundWorker and other posts on the caller's UI thread.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            frmSplash splash = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                splash = new frmSplash();
                if (escapeKeyPressed != null) splash.EscapeKeyPressed += escapeKeyPressed;
                splash.Shown += (s, e) => ready.Set();
                Application.Run(splash);
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "Splash";
            thread.Start();
            ready.WaitOne();
            return splash;
        }

        public void Message(string text) => onUi(() => { lblMessage.Text = text; lblMessage.Refresh(); });

        public void EnableEscape() => escapeEnabled = true;

        public void DisableEscape() => escapeEnabled = false;

        // A hidden splash is not shown again, so hiding ends its thread's message loop: Mono freezes
        // when a second thread keeps a message loop while a window scrolls.
        public new void Hide() => onUi(() => base.Close());

        private void onUi(Action action)
        {
            if (IsDisposed) return;
            if (InvokeRequired) Invoke(action);
            else action();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape && escapeEnabled) EscapeKeyPressed?.Invoke(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblMessage = new Label();
            this.SuspendLayout();
            this.lblTitle.Location = new Point(20, 30);
            this.lblTitle.Size = new Size(440, 60);
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Text = "Zalvanix Lighting Management Software";
            this.lblTitle.Name = "lblTitle";
            this.lblMessage.Location = new Point(20, 190);
            this.lblMessage.Size = new Size(440, 20);
            this.lblMessage.ForeColor = Color.White;
            this.lblMessage.Name = "lblMessage";
            this.BackColor = Color.FromArgb(0, 70, 127);
            this.ClientSize = new Size(480, 230);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Name = "frmSplash";
            this.ResumeLayout(false);
        }
    }
}
