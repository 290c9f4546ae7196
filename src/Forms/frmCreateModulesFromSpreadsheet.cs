/*
 * Creates application devices from the rows of a spreadsheet. Load reads each row into a table
 * with device, channel and template columns plus an empty Result column, and enables Create only
 * when at least one row was read. SaveData then handles each row in turn and writes the outcome
 * into its Result cell. It sets DevicesAdded once any device is created, and the caller can read
 * that after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public class frmCreateModulesFromSpreadsheet : frmGridDialog
    {
        private INetworkEngine net;
        private DataTable modules;
        private Button btnLoad;

        public frmCreateModulesFromSpreadsheet(INetworkEngine net)
        {
            this.net = net;
            Text = "Create Modules from Spreadsheet";
            lblInfo.Text = "Load a spreadsheet with a header row and the columns: A device name, B channel, C device template.";
            btnLoad = new Button() { Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Location = new Point(189, 390), Size = new Size(90, 23), Text = "Load..." };
            btnLoad.Click += new EventHandler(this.btnLoad_Click);
            Controls.Add(btnLoad);
            btnSave.Text = "Create";
            btnSave.Enabled = false;
            btnSave.Visible = true;
        }

        public bool DevicesAdded { get; private set; }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            string file;
            using (var dlg = new OpenFileDialog() { Filter = "Excel Spreadsheets|*.xlsx;*.xls", Title = "Select Modules Spreadsheet" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                file = dlg.FileName;
            }
            modules = new DataTable();
            modules.Columns.Add("Device", typeof(string));
            modules.Columns.Add("Channel", typeof(string));
            modules.Columns.Add("Template", typeof(string));
            modules.Columns.Add("Result", typeof(string));
            using (var reader = new TemplateSpreadsheetDataReader(file))
                while (reader.Read())
                {
                    // Looks a cell up under its letter key first, then its number key, and falls
                    // back to an empty string, so a missing cell becomes "" and does not throw.
                    Func<string, string, string> cell = (a, b) => reader.Data.ContainsKey(a) ? reader.Data[a] : reader.Data.ContainsKey(b) ? reader.Data[b] : "";
                    modules.Rows.Add(cell("A", "1").Trim(), cell("B", "2").Trim(), cell("C", "3").Trim(), "");
                }
            grid.DataSource = modules;
            lblInfo.Text = modules.Rows.Count + " rows read from " + file;
            btnSave.Enabled = modules.Rows.Count > 0;
        }

        protected override void SaveData()
        {
            // Names are compared ignoring case, so "Lamp1" counts as existing when "LAMP1" is
            // already present.
            var existing = new HashSet<string>(net.GetAllAppDeviceNames().Cast<string>(), StringComparer.InvariantCultureIgnoreCase);
            int created = 0;
            foreach (DataRow row in modules.Rows)
            {
                string device = (string)row["Device"];
                // Checks run in this order: empty name or template, then duplicate, then creation.
                // Each created name is added to the set, so a later row with the same name gets
                // "Already exists".
                if (device.Length == 0 || ((string)row["Template"]).Length == 0) row["Result"] = "Missing device name or template";
                else if (existing.Contains(device)) row["Result"] = "Already exists";
                else
                    try
                    {
                        net.AddAppDevice((string)row["Channel"], device, (string)row["Template"]);
                        existing.Add(device);
                        row["Result"] = "Created";
                        created++;
                    }
                    catch (Exception ex)
                    {
                        row["Result"] = ex.Message;
                    }
            }
            // The or-assignment keeps DevicesAdded true across repeated Create presses, even when
            // a later press creates nothing.
            DevicesAdded |= created > 0;
            lblInfo.Text = created + " devices created.";
        }
    }
}
