// Stands in for the maker's Zalvanix.ZMC.Base.InputBox (prompt form that returns the text entered).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Base
{
    public class InputBox : Form
    {
        private Label lblPrompt;
        private TextBox txtInput;
        private Button btnOk;
        private Button btnCancel;

        public InputBox(string prompt, string title) : this(prompt, title, "")
        {
        }

        public InputBox(string prompt, string title, string defaultText)
        {
            InitializeComponent();
            lblPrompt.Text = prompt;
            Text = title;
            txtInput.Text = defaultText ?? "";
        }

        public string Result { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Result = txtInput.Text;
        }

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.txtInput = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblPrompt.Location = new Point(12, 9);
            this.lblPrompt.Size = new Size(360, 40);
            this.lblPrompt.Name = "lblPrompt";
            this.txtInput.Location = new Point(12, 52);
            this.txtInput.Size = new Size(360, 20);
            this.txtInput.Name = "txtInput";
            this.btnOk.Location = new Point(216, 84);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(297, 84);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 118);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "InputBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
