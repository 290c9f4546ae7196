// Stands in for the maker's Zalvanix.ZMC.Base.ExpectedErrorDetailForm (error message with a details pane).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Base
{
    public class ExpectedErrorDetailForm : Form
    {
        private Label lblMessage;
        private TextBox txtDetail;
        private Button btnDetails;
        private Button btnOk;

        private ExpectedErrorDetailForm(string title, string message, string detail, bool showDetail)
        {
            InitializeComponent();
            Text = title;
            lblMessage.Text = message;
            txtDetail.Text = (detail ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            setDetailVisible(showDetail && !string.IsNullOrEmpty(detail));
            btnDetails.Enabled = !string.IsNullOrEmpty(detail);
        }

        public static void Execute(string title, string message, string detail, bool showDetail)
        {
            using (var form = new ExpectedErrorDetailForm(title, message, detail, showDetail))
                form.ShowDialog();
        }

        public static void Execute(string title, Exception exception, bool showDetail)
        {
            Execute(title, exception?.Message ?? "", exception?.ToString() ?? "", showDetail);
        }

        private void setDetailVisible(bool visible)
        {
            txtDetail.Visible = visible;
            btnDetails.Text = visible ? "Hide details" : "Show details";
            ClientSize = new Size(ClientSize.Width, visible ? 340 : 120);
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            setDetailVisible(!txtDetail.Visible);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.txtDetail = new TextBox();
            this.btnDetails = new Button();
            this.btnOk = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Size = new Size(476, 68);
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.Name = "lblMessage";
            this.btnDetails.Location = new Point(12, 84);
            this.btnDetails.Size = new Size(100, 23);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Click += new EventHandler(this.btnDetails_Click);
            this.btnOk.Location = new Point(413, 84);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.txtDetail.Location = new Point(12, 116);
            this.txtDetail.Size = new Size(476, 212);
            this.txtDetail.Multiline = true;
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = ScrollBars.Both;
            this.txtDetail.WordWrap = false;
            this.txtDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDetail.Name = "txtDetail";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(500, 340);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtDetail);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "ExpectedErrorDetailForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
