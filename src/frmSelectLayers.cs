/*
 * A small fixed dialog that lets the user choose which of switches, PDs and sceneset switches go
 * into the portings layer, and whether to skip the prompt next time. Callers set the four
 * properties, call UpdateScreen to copy them onto the checkboxes, show the form, and read the
 * properties back after OK has copied the checkbox states into them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvanix.ZMC.Client
{
    /// <summary>
    /// Form used for selecting layers to include in porting such as switches, PDs, sceneset switch, 
    /// </summary>
    public class frmSelectLayers : Form
    {
        private CheckBox SwitchesCheckBox;
        private CheckBox PdsCheckBox;
        private CheckBox ScenesetSwitchesCheckBox;
        private CheckBox DonotshowagainCheckBox;
        private Button OkButton;

        /// <summary>
        /// Specifies if switches are to be included in the portings layer
        /// </summary>
        public bool SwitchesSelected { get; set; }

        /// <summary>
        /// Specifies if PDs are to be included in the portings layer
        /// </summary>
        public bool PdsSelected { get; set; }

        /// <summary>
        /// Specifies if sceneset switches are to be included in the portings layer
        /// </summary>
        public bool ScenesetSwitchesSelected { get; set; }

        /// <summary>
        /// Specifies if the message to be displayed again
        /// </summary>
        public bool IgnoreMessage { get; set; }

        private IContainer components = null;

        /// <summary>
        /// Initializes an instance of the frmSelectLayers class
        /// </summary>
        public frmSelectLayers()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Updates the selection
        /// </summary>
        public void UpdateScreen()
        {
            // When nothing is selected, all three layers are checked as a default; in that case
            // the don't-show-again checkbox is left as it is rather than set from IgnoreMessage.
            if (!SwitchesSelected && !PdsSelected && !ScenesetSwitchesSelected)
            {
                SwitchesCheckBox.Checked = PdsCheckBox.Checked = ScenesetSwitchesCheckBox.Checked = true;
            }
            else
            {
                SwitchesCheckBox.Checked = SwitchesSelected;
                PdsCheckBox.Checked = PdsSelected;
                ScenesetSwitchesCheckBox.Checked = ScenesetSwitchesSelected;

                DonotshowagainCheckBox.Checked = this.IgnoreMessage;
            }
        }

        /// <summary>
        /// The form has no control box, so this button is its visible way to close. The properties
        /// are updated only here, so closing any other way keeps their earlier values.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            SwitchesSelected = SwitchesCheckBox.Checked;
            PdsSelected = PdsCheckBox.Checked;
            ScenesetSwitchesSelected = ScenesetSwitchesCheckBox.Checked;

            IgnoreMessage = DonotshowagainCheckBox.Checked;

            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SwitchesCheckBox = new CheckBox();
            this.PdsCheckBox = new CheckBox();
            this.ScenesetSwitchesCheckBox = new CheckBox();
            this.DonotshowagainCheckBox = new CheckBox();
            this.OkButton = new Button();
            this.SuspendLayout();
            // 
            // SwitchesCheckBox
            // 
            this.SwitchesCheckBox.AutoSize = true;
            this.SwitchesCheckBox.Location = new Point(105, 28);
            this.SwitchesCheckBox.Name = "SwitchesCheckBox";
            this.SwitchesCheckBox.Size = new Size(69, 17);
            this.SwitchesCheckBox.TabIndex = 0;
            this.SwitchesCheckBox.Text = "Switches";
            this.SwitchesCheckBox.UseVisualStyleBackColor = true;
            // 
            // PdsCheckBox
            // 
            this.PdsCheckBox.AutoSize = true;
            this.PdsCheckBox.Location = new Point(105, 51);
            this.PdsCheckBox.Name = "PdsCheckBox";
            this.PdsCheckBox.Size = new Size(46, 17);
            this.PdsCheckBox.TabIndex = 1;
            this.PdsCheckBox.Text = "PDs";
            this.PdsCheckBox.UseVisualStyleBackColor = true;
            // 
            // ScenesetSwitchesCheckBox
            // 
            this.ScenesetSwitchesCheckBox.AutoSize = true;
            this.ScenesetSwitchesCheckBox.Location = new Point(105, 74);
            this.ScenesetSwitchesCheckBox.Name = "ScenesetSwitchesCheckBox";
            this.ScenesetSwitchesCheckBox.Size = new Size(117, 17);
            this.ScenesetSwitchesCheckBox.TabIndex = 2;
            this.ScenesetSwitchesCheckBox.Text = "Sceneset Switches";
            this.ScenesetSwitchesCheckBox.UseVisualStyleBackColor = true;
            // 
            // DonotshowagainCheckBox
            // 
            this.DonotshowagainCheckBox.AutoSize = true;
            this.DonotshowagainCheckBox.Location = new Point(12, 163);
            this.DonotshowagainCheckBox.Name = "DonotshowagainCheckBox";
            this.DonotshowagainCheckBox.Size = new Size(127, 17);
            this.DonotshowagainCheckBox.TabIndex = 3;
            this.DonotshowagainCheckBox.Text = "Don't show this again";
            this.DonotshowagainCheckBox.UseVisualStyleBackColor = true;
            // 
            // OkButton
            // 
            this.OkButton.Location = new Point(227, 160);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new Size(75, 23);
            this.OkButton.TabIndex = 4;
            this.OkButton.Text = "&Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            // 
            // frmSelectLayers
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(326, 202);
            this.ControlBox = false;
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.DonotshowagainCheckBox);
            this.Controls.Add(this.ScenesetSwitchesCheckBox);
            this.Controls.Add(this.PdsCheckBox);
            this.Controls.Add(this.SwitchesCheckBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectLayers";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select additional layers to be included in Portings layer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
