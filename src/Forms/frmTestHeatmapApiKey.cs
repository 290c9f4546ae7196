/*
 * Tests a heatmap API key through the data server and shows the outcome in a small dialog with
 * only an OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmTestHeatmapApiKey : Form
    {
        private Label lblResult;
        private Button btnOk;

        public frmTestHeatmapApiKey(string result)
        {
            InitializeComponent();
            lblResult.Text = result;
        }

        public static void Execute(string apiKey, IDataServer dataServer)
        {
            string result;
            // A blank or whitespace key skips the server call.
            if (string.IsNullOrWhiteSpace(apiKey))
                result = "Please enter an API key.";
            else
            {
                string error = null;
                try
                {
                    WaitForm.WaitFor("Testing API key ...", () => error = dataServer.TestHeatmapApiKey(apiKey.Trim()));
                    // A null or empty result counts as valid; any other text is shown as the
                    // error, and exceptions from the call are reported the same way with their
                    // message.
                    result = string.IsNullOrEmpty(error) ? "The API key is valid." : "The API key test failed: " + error;
                }
                catch (Exception ex)
                {
                    result = "The API key test failed: " + ex.Message;
                }
            }
            using (var frm = new frmTestHeatmapApiKey(result))
                frm.ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lblResult = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lblResult
            // 
            this.lblResult.Location = new Point(12, 12);
            this.lblResult.Size = new Size(300, 50);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(237, 70);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // frmTestHeatmapApiKey
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(324, 105);
            this.Controls.AddRange(new Control[] { this.lblResult, this.btnOk });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTestHeatmapApiKey";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Heatmap API Key";
            this.ResumeLayout(false);
        }
    }
}
