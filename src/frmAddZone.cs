/*
 * Dialog that names a new zone and chooses which kinds of selected graphic items go into it:
 * lamps, sensors, switches and modules. The constructor renames items whose function name starts
 * with DaliGp into lamp names, fetches the router and module list, and labels each checkbox with
 * its item count. The itemTypes table drives a live count of distinct modules. On Ok, the name is
 * checked against existing zones, and frmAddZoneDetails is then filled with the choices and
 * confirmed without being shown. Execute shows the dialog modally and returns the name.
 */
namespace Zalvanix.ZMC.Client
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Zalvanix.ZMC.Global;
    using Zalvanix.ZMC.Server;
    using Zalvanix.ZMC.Base;
    using System.Threading;
    using System.Threading.Tasks;
    
/// <summary>
/// Represents the frmaddzone class
/// </summary>
    public class frmAddZone : System.Windows.Forms.Form
    {

        private IDataServer dataServer;
        private INetworkEngine net;
        private List<GraphicItemInfo> selectedItems;
        /// <summary>
        /// Set only after routersAndModules is stored, so true means the list is ready for
        /// OkButton_Click.
        /// </summary>
        private bool buildNetworkTreeCompleted;

        /// <summary>
        /// Filled from the network engine and passed unchanged to frmAddZoneDetails.
        /// </summary>
        private List<(string, string, bool, string)> routersAndModules;

        private const string LampsType = "LIGHTS";
        private const string SensorsType = "PRESENCE";
        private const string SwitchesType = "SWITCHES";
        private const string ModulesType = "DEVICES";

        /// <summary>
        /// One row per item type: the value matched against GraphicItemInfo.Type, the checkbox that
        /// includes the type, and an extra filter. Modules count only while Add entire modules is
        /// ticked and lamps only when FuncName starts with Lamp; sensors and switches always pass.
        /// </summary>
        private static readonly List<(string Type, Func<frmAddZone, CheckBox> CheckBox, Func<GraphicItemInfo, frmAddZone, bool> Filter)> itemTypes
            = new List<(string Type, Func<frmAddZone, CheckBox> CheckBox, Func<GraphicItemInfo, frmAddZone, bool> Filter)>
            {
                (SensorsType,  f => f.SensorsCheckBox,  (e, f) => true),
                (SwitchesType,  f => f.SwitchesCheckBox,  (e, f) => true),
                (ModulesType,  f => f.ModulesCheckBox,  (e, f) => f.AddEntireModuleCheckBox.Checked),               
                (LampsType,  f => f.LampsCheckBox,  (e, f) => e.FuncName.StartsWith("Lamp", StringComparison.OrdinalIgnoreCase)),              
            };

        private const string initialSubsystemPath = "Subsystem 1.Lighting";

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox ModulesCheckBox;
        private System.Windows.Forms.CheckBox RuntimeZoneCheckBox;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.CheckBox SwitchesCheckBox;
        private System.Windows.Forms.CheckBox SensorsCheckBox;
        private System.Windows.Forms.CheckBox LampsCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ZoneTextBox;
        private System.Windows.Forms.Label ZoneLabel;
        private System.Windows.Forms.CheckBox AddEntireModuleCheckBox;
        private System.ComponentModel.IContainer components = null;

        #region constructors...  
        public frmAddZone(IDataServer dataServer, INetworkEngine net, List<GraphicItemInfo> selectedItems)
        {
            InitializeComponent();

            this.dataServer = dataServer;
            this.net = net;
            this.selectedItems = selectedItems;


            // Must run before setCheckBoxes so renamed group items count as lamps; it changes the
            // caller's item objects.
            fixupForDaliGroups(selectedItems);

            Parallel.Invoke(() =>
            {
                routersAndModules = net.ListofRoutersandModules(true);
                buildNetworkTreeCompleted = true;
            });

            setCheckBoxes();
            this.ActiveControl = ZoneTextBox;
        }
        #endregion

        private void fixupForDaliGroups(List<GraphicItemInfo> selectedItems)
        {
            foreach (var gp in selectedItems.Where(i => i.FuncName.StartsWith("DaliGp", StringComparison.OrdinalIgnoreCase)))
            {
                // A null DaliLampIdx falls back to 1: index 3 gives Lamp3, no index gives Lamp1.
                gp.FuncName = $"Lamp{gp.DaliLampIdx ?? 1}";
            }
        }

        private void setCheckBoxes()
        {
            // Lamps need both the LIGHTS type and the Lamp prefix, matching the itemTypes filter;
            // the other counts go by type alone.
            LampsCheckBox.Text = string.Format("{0} Lamps", selectedItems.Count(x => x.Type == LampsType && x.FuncName.StartsWith("Lamp", StringComparison.OrdinalIgnoreCase)));
            SensorsCheckBox.Text = string.Format("{0} Sensors", selectedItems.Count(x => x.Type == SensorsType));
            SwitchesCheckBox.Text = string.Format("{0} Switches", selectedItems.Count(x => x.Type == SwitchesType));
            ModulesCheckBox.Text = string.Format("{0} Modules", selectedItems.Count(x => x.Type == ModulesType));
            updateModuleCount();
        }

        private void updateModuleCount()
        {
            // Counts distinct Module values among items whose type box is ticked and whose filter
            // passes. For example, Lamp1 and Lamp2 on module A and a sensor on module B, with
            // lamps and sensors ticked, give 2.
            var moduleCount = selectedItems.Where(e => itemTypes.Any(t => e.Type == t.Type && t.CheckBox(this).Checked                 
                && t.Filter(e, this))).Select(i => i.Module).Distinct().Count();
            AddEntireModuleCheckBox.Text = string.Format("Add entire modules ({0} distinct modules)", moduleCount);
        }

        #region events...

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Checks run in order (empty name, duplicate name, nothing ticked), and each failure
            // leaves the dialog open.
            if (ZoneTextBox.Text == "")
            {
                MessageBox.Show("Please enter zone name", "Informational");
                ZoneTextBox.Focus();
            }
            else
            {
                var zoneRows = dataServer.GetSummaryAlarmZones(false).AsEnumerable();
                // Exact, case-sensitive match against the name column of existing zones.
                var zoneNameExists = zoneRows.Select(r => r.Field<string>("name")).Any(name => name == ZoneTextBox.Text);
                if (zoneNameExists)
                {
                    MessageBox.Show("A zone with this name already exists", "Informational");
                    ZoneTextBox.Focus();
                }
                else if (!LampsCheckBox.Checked && !SensorsCheckBox.Checked && !SwitchesCheckBox.Checked && !ModulesCheckBox.Checked)
                {
                    MessageBox.Show("Please select at least one item", "Informational");
                }
                else
                {
                    if (!buildNetworkTreeCompleted)
                    {
                        var sleepCount = 0;
                        var sleepLimit = 3;
                        WaitForm waitform = new WaitForm("getting list of routers and modules..");
                        waitform.Show();
                        waitform.Refresh();
                        // Sleeps 3 seconds per pass on the UI thread. Once the counter passes
                        // sleepLimit (four sleeps, about 12 seconds), the user is asked whether to
                        // keep waiting. Yes restarts the count; No closes the wait form and
                        // returns with the dialog still open.
                        while (!buildNetworkTreeCompleted)
                        {
                            if (sleepCount > sleepLimit)
                            {
                                if (MessageBox.Show("It is taking more time than expected. Do you want to continue", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                                {
                                    waitform.Hide();
                                    waitform.Close();
                                    return;
                                }
                                else
                                {
                                    sleepCount = 0;
                                }
                            }
                            else
                            {
                                Thread.Sleep(3000);
                                sleepCount = sleepCount + 1;
                            }
                        }
                        waitform.Hide();
                        waitform.Close();
                    }


                    // The details form is never shown: its flags and router list are set before
                    // updateDetailsScreen, its confirm action is triggered, and it is disposed
                    // when the block ends.
                    using (var frm = new frmAddZoneDetails(dataServer, net, selectedItems, ZoneTextBox.Text, RuntimeZoneCheckBox.Checked))
                    {
                        frm.LampsSelected = LampsCheckBox.Checked;
                        frm.SensorsSelected = SensorsCheckBox.Checked;
                        frm.SwitchesSelected = SwitchesCheckBox.Checked;
                        frm.ModulesSelected = ModulesCheckBox.Checked;
                        frm.AddEntireModuleSelected = AddEntireModuleCheckBox.Checked;
                        frm.routersAndModules = routersAndModules;
                        frm.updateDetailsScreen();
                        frm.SimulateConfirmButton();
                    }

                    // Closes the modal dialog and makes Execute report success.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
        }

        #endregion

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way leaves DialogResult as Cancel, so Execute returns
            // false.
            Close();
        }

        #region EntireModules section
        private void AddEntireModuleCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking Add entire modules also ticks and shows Modules, and unticking clears and
            // hides it; the change also triggers ItemIncludedChanged.
            ModulesCheckBox.Checked=AddEntireModuleCheckBox.Checked;
            ModulesCheckBox.Visible = AddEntireModuleCheckBox.Checked;
            updateModuleCount();
        }
        #endregion

        internal static bool Execute(IDataServer dataServer, INetworkEngine net, List<GraphicItemInfo> selectedItems, out string zoneName)
        {
            using (var frm = new frmAddZone(dataServer, net, selectedItems))
            {
                // zoneName is the entered text on OK and null otherwise.
                var ok = frm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                zoneName = ok ? frm.ZoneTextBox.Text : null;
                return ok;
            }
        }

        private void ItemIncludedChanged(Object sender, EventArgs e)
        {
            updateModuleCount();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All type boxes and Add entire modules start ticked and Runtime Zone unticked. Checked is
        /// set before the CheckedChanged handlers are attached, so no handler runs during setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.AddEntireModuleCheckBox = new System.Windows.Forms.CheckBox();
            this.ModulesCheckBox = new System.Windows.Forms.CheckBox();
            this.RuntimeZoneCheckBox = new System.Windows.Forms.CheckBox();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.SwitchesCheckBox = new System.Windows.Forms.CheckBox();
            this.SensorsCheckBox = new System.Windows.Forms.CheckBox();
            this.LampsCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ZoneTextBox = new System.Windows.Forms.TextBox();
            this.ZoneLabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.AddEntireModuleCheckBox);
            this.panel1.Controls.Add(this.ModulesCheckBox);
            this.panel1.Controls.Add(this.RuntimeZoneCheckBox);
            this.panel1.Controls.Add(this.CancelButton);
            this.panel1.Controls.Add(this.OkButton);
            this.panel1.Controls.Add(this.SwitchesCheckBox);
            this.panel1.Controls.Add(this.SensorsCheckBox);
            this.panel1.Controls.Add(this.LampsCheckBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.ZoneTextBox);
            this.panel1.Controls.Add(this.ZoneLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(425, 238);
            this.panel1.TabIndex = 0;
            // 
            // AddEntireModuleCheckBox
            // 
            this.AddEntireModuleCheckBox.AutoSize = true;
            this.AddEntireModuleCheckBox.Checked = true;
            this.AddEntireModuleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AddEntireModuleCheckBox.Location = new System.Drawing.Point(39, 51);
            this.AddEntireModuleCheckBox.Name = "AddEntireModuleCheckBox";
            this.AddEntireModuleCheckBox.Size = new System.Drawing.Size(116, 17);
            this.AddEntireModuleCheckBox.TabIndex = 3;
            this.AddEntireModuleCheckBox.Text = "Add entire modules";
            this.AddEntireModuleCheckBox.UseVisualStyleBackColor = true;
            this.AddEntireModuleCheckBox.CheckedChanged += new System.EventHandler(this.AddEntireModuleCheckBox_CheckedChanged);
            // 
            // ModulesCheckBox
            // 
            this.ModulesCheckBox.AutoSize = true;
            this.ModulesCheckBox.Checked = true;
            this.ModulesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ModulesCheckBox.Location = new System.Drawing.Point(58, 170);
            this.ModulesCheckBox.Name = "ModulesCheckBox";
            this.ModulesCheckBox.Size = new System.Drawing.Size(66, 17);
            this.ModulesCheckBox.TabIndex = 8;
            this.ModulesCheckBox.Text = "Modules";
            this.ModulesCheckBox.UseVisualStyleBackColor = true;
            this.ModulesCheckBox.CheckedChanged += new System.EventHandler(this.ItemIncludedChanged);
            // 
            // RuntimeZoneCheckBox
            // 
            this.RuntimeZoneCheckBox.AutoSize = true;
            this.RuntimeZoneCheckBox.Location = new System.Drawing.Point(316, 18);
            this.RuntimeZoneCheckBox.Name = "RuntimeZoneCheckBox";
            this.RuntimeZoneCheckBox.Size = new System.Drawing.Size(93, 17);
            this.RuntimeZoneCheckBox.TabIndex = 2;
            this.RuntimeZoneCheckBox.Text = "Runtime Zone";
            this.RuntimeZoneCheckBox.UseVisualStyleBackColor = true;
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.Location = new System.Drawing.Point(329, 203);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 10;
            this.CancelButton.Text = "&Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(248, 203);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 9;
            this.OkButton.Text = "&Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // SwitchesCheckBox
            // 
            this.SwitchesCheckBox.AutoSize = true;
            this.SwitchesCheckBox.Checked = true;
            this.SwitchesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SwitchesCheckBox.Location = new System.Drawing.Point(58, 147);
            this.SwitchesCheckBox.Name = "SwitchesCheckBox";
            this.SwitchesCheckBox.Size = new System.Drawing.Size(69, 17);
            this.SwitchesCheckBox.TabIndex = 7;
            this.SwitchesCheckBox.Text = "Switches";
            this.SwitchesCheckBox.UseVisualStyleBackColor = true;
            this.SwitchesCheckBox.CheckedChanged += new System.EventHandler(this.ItemIncludedChanged);
            // 
            // SensorsCheckBox
            // 
            this.SensorsCheckBox.AutoSize = true;
            this.SensorsCheckBox.Checked = true;
            this.SensorsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SensorsCheckBox.Location = new System.Drawing.Point(58, 124);
            this.SensorsCheckBox.Name = "SensorsCheckBox";
            this.SensorsCheckBox.Size = new System.Drawing.Size(64, 17);
            this.SensorsCheckBox.TabIndex = 6;
            this.SensorsCheckBox.Text = "Sensors";
            this.SensorsCheckBox.UseVisualStyleBackColor = true;
            this.SensorsCheckBox.CheckedChanged += new System.EventHandler(this.ItemIncludedChanged);
            // 
            // LampsCheckBox
            // 
            this.LampsCheckBox.AutoSize = true;
            this.LampsCheckBox.Checked = true;
            this.LampsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LampsCheckBox.Location = new System.Drawing.Point(58, 101);
            this.LampsCheckBox.Name = "LampsCheckBox";
            this.LampsCheckBox.Size = new System.Drawing.Size(57, 17);
            this.LampsCheckBox.TabIndex = 5;
            this.LampsCheckBox.Text = "Lamps";
            this.LampsCheckBox.UseVisualStyleBackColor = true;
            this.LampsCheckBox.CheckedChanged += new System.EventHandler(this.ItemIncludedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(162, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Include the following in the zone:";
            // 
            // ZoneTextBox
            // 
            this.ZoneTextBox.Location = new System.Drawing.Point(94, 16);
            this.ZoneTextBox.Name = "ZoneTextBox";
            this.ZoneTextBox.Size = new System.Drawing.Size(214, 20);
            this.ZoneTextBox.TabIndex = 1;
            // 
            // ZoneLabel
            // 
            this.ZoneLabel.AutoSize = true;
            this.ZoneLabel.Location = new System.Drawing.Point(22, 19);
            this.ZoneLabel.Name = "ZoneLabel";
            this.ZoneLabel.Size = new System.Drawing.Size(66, 13);
            this.ZoneLabel.TabIndex = 0;
            this.ZoneLabel.Text = "Zone Name:";
            // 
            // frmAddZone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 238);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddZone";
            this.ShowIcon = false;
            this.Text = "Add Zone";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Plain property holder with no behaviour of its own.
    /// </summary>
    public class Info
    {
        public string Module { get; set; }
        public string Funcname { get; set; }
        public string Type { get; set; }
        public Int32 Index { get; set; }
    }
}
