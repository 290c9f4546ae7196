/*
 * Lets the user choose which network devices go into a merge file, from a checked list sorted with
 * a logical string comparer. Execute fills the list with every app device on the network engine
 * and, when OK is pressed, returns the checked names through the ref set. If the starting set is
 * empty, it pre-ticks each device that is absent from the reference read from the drive or whose
 * stored signature differs from the current one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Base;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmAdjustAutoMergeSelection : Form
    {
        public enum MergeMode
        {
            Full,
            NoBlockUpdate
        }

        private CheckedListBox lstDevices;
        private Label lblInfo;
        private Button btnAll;
        private Button btnNone;
        private Button btnOk;
        private Button btnCancel;

        public frmAdjustAutoMergeSelection(IEnumerable<string> devices, HashSet<string> selected, string info, MergeMode mode)
        {
            InitializeComponent();
            Text = "Merge Device Selection (" + mode + ")";
            lblInfo.Text = info;
            // A device is ticked when the selected set contains it, matched by whatever comparer
            // that set was built with.
            foreach (string device in devices.OrderBy(d => d, new LogicalStringComparer()))
                lstDevices.Items.Add(device, selected.Contains(device));
        }

        public static bool Execute(INetworkEngine net, ref HashSet<string> devices, string drive, MergeMode mode)
        {
            var all = net.GetAllAppDeviceNames().Cast<string>().ToList();
            // Copies the caller's set with a case-insensitive comparer, so names match the device
            // list regardless of case.
            var selected = new HashSet<string>(devices, StringComparer.InvariantCultureIgnoreCase);
            string info = "Select the devices to include in the merge file.";
            // Pre-selection runs only when the caller passed no devices; otherwise the caller's
            // choice is shown as it is.
            if (selected.Count == 0)
            {
                var reference = MergePreProcess.ReadReference(drive);
                // With no reference, the list opens with nothing ticked.
                if (reference != null)
                {
                    using (var processor = new mergeFileProcessor(net, drive, mode))
                        foreach (string device in all)
                        {
                            string signature;
                            // A device missing from the reference, or whose stored signature no
                            // longer matches, is ticked; an unchanged device is left clear.
                            if (!reference.TryGetValue(device, out signature) || signature != processor.GetSignature(device))
                                selected.Add(device);
                        }
                    info = "Devices new or changed since the reference file are ticked.";
                }
            }
            using (var frm = new frmAdjustAutoMergeSelection(all, selected, info, mode))
            {
                // On cancel, devices keeps its original value and false is returned.
                if (frm.ShowDialog() != DialogResult.OK) return false;
                // Replaces the caller's set with a new one that holds exactly the checked names.
                devices = new HashSet<string>(frm.lstDevices.CheckedItems.Cast<string>(), StringComparer.InvariantCultureIgnoreCase);
                return true;
            }
        }

        private void setAll(bool value)
        {
            for (int i = 0; i < lstDevices.Items.Count; i++)
                lstDevices.SetItemChecked(i, value);
        }

        private void InitializeComponent()
        {
            this.lstDevices = new CheckedListBox();
            this.lblInfo = new Label();
            this.btnAll = new Button();
            this.btnNone = new Button();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Size = new Size(360, 20);
            // 
            // lstDevices
            // 
            this.lstDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstDevices.CheckOnClick = true;
            this.lstDevices.Location = new Point(12, 32);
            this.lstDevices.Size = new Size(360, 300);
            // 
            // btnAll
            // 
            this.btnAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAll.Location = new Point(12, 340);
            this.btnAll.Size = new Size(75, 23);
            this.btnAll.Text = "All";
            this.btnAll.Click += (s, e) => setAll(true);
            // 
            // btnNone
            // 
            this.btnNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnNone.Location = new Point(93, 340);
            this.btnNone.Size = new Size(75, 23);
            this.btnNone.Text = "None";
            this.btnNone.Click += (s, e) => setAll(false);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(216, 340);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 340);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            // 
            // frmAdjustAutoMergeSelection
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 375);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.lstDevices, this.btnAll, this.btnNone, this.btnOk, this.btnCancel });
            this.Name = "frmAdjustAutoMergeSelection";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
