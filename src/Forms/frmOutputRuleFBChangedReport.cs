/*
 * Reuses the grid dialog as a yes/no question: it lists the output rule changes under the message.
 * The Close button becomes Yes and the hidden Cancel button is shown as No, which Enter and Escape
 * also pick.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmOutputRuleFBChangedReport : frmGridDialog
    {
        public frmOutputRuleFBChangedReport(List<OutputRuleFBChange> changes, string message)
        {
            Text = "Output Rule Changes";
            lblInfo.Text = message;
            grid.DataSource = changes;
            btnOk.Text = "Yes";
            btnOk.DialogResult = DialogResult.Yes;
            btnCancel.Text = "No";
            btnCancel.DialogResult = DialogResult.No;
            btnCancel.Visible = true;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
