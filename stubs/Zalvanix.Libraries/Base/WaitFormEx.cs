// Stands in for the maker's Zalvanix.ZMC.Base.WaitFormEx (wait form with message, progress bar and close button).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Base
{
    /// <summary>
    /// Shows a message, optional progress bar and Close button; setters marshal to the UI thread
    /// and skip once disposed, Close runs the callback first, and hiding or disposing while modal
    /// ends ShowDialog.
    /// </summary>
    public class WaitFormEx : Form
    {
        private Label lblMessage;
        private ProgressBar progressBar;
        private Button btnClose;
        private readonly Action onClose;

        public WaitFormEx(Action onClose)
        {
            this.onClose = onClose;
            InitializeComponent();
        }

        public string Message
        {
            get => lblMessage.Text;
            set => onUi(() => lblMessage.Text = value ?? "");
        }

        public int ProgressBarMax
        {
            get => progressBar.Maximum;
            set => onUi(() => progressBar.Maximum = Math.Max(1, value));
        }

        public int ProgressValue
        {
            get => progressBar.Value;
            set => onUi(() => progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)));
        }

        public void SetProgressBarVisible() => onUi(() => progressBar.Visible = true);

        public void SetProgressBarInvisible() => onUi(() => progressBar.Visible = false);

        public void SetCloseButtonInvisible() => onUi(() => btnClose.Visible = false);

        private void onUi(Action action)
        {
            if (IsDisposed) return;
            if (InvokeRequired) Invoke(action);
            else action();
        }

        // Hiding a modal wait form ends its ShowDialog.
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible && Modal && DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            // Mono's modal loop never ends on a form disposed while it shows, so such a form only
            // ends its ShowDialog and is left to the collector.
            if (disposing && Modal && Visible)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            base.Dispose(disposing);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            onClose?.Invoke();
            Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.progressBar = new ProgressBar();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(376, 36);
            this.lblMessage.Text = "Please wait...";
            this.lblMessage.Name = "lblMessage";
            this.progressBar.Location = new Point(12, 52);
            this.progressBar.Size = new Size(376, 18);
            this.progressBar.Visible = false;
            this.progressBar.Name = "progressBar";
            this.btnClose.Location = new Point(313, 78);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(400, 110);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Please wait";
            this.Name = "WaitFormEx";
            this.ResumeLayout(false);
        }
    }
}
