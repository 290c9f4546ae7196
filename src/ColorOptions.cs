/*
 * A small dialog lets the user pick a start and end colour and a gradient mode, preview the
 * gradient, and apply it to any of four page areas. The two colour labels hold the state: their
 * BackColor keeps each picked colour, and both the preview and the OK handler read it from there.
 * Preview only sets a flag and invalidates the preview label, whose paint handler draws the
 * gradient once and clears the flag. OK sends three ChangeColor calls for each checked area, then
 * closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Zalvanix.ZMC.Client
{
	/// <summary>
	/// Dialog for choosing the gradient colours of the page areas.
	/// </summary>
	public class ColorOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button preview;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button browseStartColor;
		private System.Windows.Forms.Button browseEndColor;
		private System.Windows.Forms.Label startColor;
		private System.Windows.Forms.Label endColor;
		private System.Windows.Forms.ComboBox gradientMode;
		private System.Windows.Forms.CheckBox header;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.CheckBox separator;
		private System.Windows.Forms.CheckBox navigationBar;
		private System.Windows.Forms.CheckBox mainViewPanel;

		private Page page;
		/// <summary>
		/// Set by Preview and cleared by the preview label's paint, so only the paint right after
		/// Preview draws the gradient; any later repaint leaves the label plain.
		/// </summary>
		private bool isNewColor = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ColorOptions(Page p)
		{
			this.page = p;

			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The list is drop-down-only, so with this preselection SelectedItem is never null in
            // ok_Click or the preview paint.
            this.gradientMode.SelectedItem = "Horizontal";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() 
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.header = new System.Windows.Forms.CheckBox();
            this.gradientMode = new System.Windows.Forms.ComboBox();
            this.browseStartColor = new System.Windows.Forms.Button();
            this.preview = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.browseEndColor = new System.Windows.Forms.Button();
            this.startColor = new System.Windows.Forms.Label();
            this.endColor = new System.Windows.Forms.Label();
            this.separator = new System.Windows.Forms.CheckBox();
            this.navigationBar = new System.Windows.Forms.CheckBox();
            this.mainViewPanel = new System.Windows.Forms.CheckBox();
            this.ok = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.header,
            this.gradientMode,
            this.browseStartColor,
            this.preview,
            this.label1,
            this.label2,
            this.label3,
            this.label4,
            this.browseEndColor,
            this.startColor,
            this.endColor,
            this.separator,
            this.navigationBar,
            this.mainViewPanel});
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(320, 192);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "";
            // 
            // header
            // 
            this.header.Location = new System.Drawing.Point(120, 136);
            this.header.Name = "header";
            this.header.Size = new System.Drawing.Size(80, 24);
            this.header.TabIndex = 4;
            this.header.Text = "Header";
            // 
            // gradientMode
            // 
            this.gradientMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gradientMode.Items.AddRange(new object[] {
            "Horizontal",
            "Vertical",
            "BackwardDiagonal",
            "ForwardDiagonal"});
            this.gradientMode.Location = new System.Drawing.Point(88, 72);
            this.gradientMode.Name = "gradientMode";
            this.gradientMode.Size = new System.Drawing.Size(120, 21);
            this.gradientMode.TabIndex = 3;
            // 
            // browseStartColor
            // 
            this.browseStartColor.Location = new System.Drawing.Point(88, 24);
            this.browseStartColor.Name = "browseStartColor";
            this.browseStartColor.Size = new System.Drawing.Size(16, 16);
            this.browseStartColor.TabIndex = 2;
            this.browseStartColor.Text = "button2";
            this.browseStartColor.Click += new System.EventHandler(this.browseStartColor_Click);
            // 
            // preview
            // 
            this.preview.Location = new System.Drawing.Point(8, 104);
            this.preview.Name = "preview";
            this.preview.TabIndex = 1;
            this.preview.Text = "Pre&view";
            this.preview.Click += new System.EventHandler(this.preview_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "StartColor";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "EndColor";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 23);
            this.label3.TabIndex = 0;
            this.label3.Text = "GradientMode";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(224, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 168);
            this.label4.TabIndex = 0;
            this.label4.Paint += new System.Windows.Forms.PaintEventHandler(this.label4_Paint);
            // 
            // browseEndColor
            // 
            this.browseEndColor.Location = new System.Drawing.Point(88, 48);
            this.browseEndColor.Name = "browseEndColor";
            this.browseEndColor.Size = new System.Drawing.Size(16, 16);
            this.browseEndColor.TabIndex = 2;
            this.browseEndColor.Text = "button2";
            this.browseEndColor.Click += new System.EventHandler(this.browseEndColor_Click);
            // 
            // startColor
            // 
            this.startColor.Location = new System.Drawing.Point(112, 24);
            this.startColor.Name = "startColor";
            this.startColor.Size = new System.Drawing.Size(80, 16);
            this.startColor.TabIndex = 0;
            // 
            // endColor
            // 
            this.endColor.Location = new System.Drawing.Point(112, 48);
            this.endColor.Name = "endColor";
            this.endColor.Size = new System.Drawing.Size(80, 16);
            this.endColor.TabIndex = 0;
            // 
            // separator
            // 
            this.separator.Location = new System.Drawing.Point(120, 160);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(80, 24);
            this.separator.TabIndex = 4;
            this.separator.Text = "Separator";
            // 
            // navigationBar
            // 
            this.navigationBar.Location = new System.Drawing.Point(8, 136);
            this.navigationBar.Name = "navigationBar";
            this.navigationBar.Size = new System.Drawing.Size(112, 24);
            this.navigationBar.TabIndex = 4;
            this.navigationBar.Text = "Navigation Bar";
            // 
            // mainViewPanel
            // 
            this.mainViewPanel.Location = new System.Drawing.Point(8, 160);
            this.mainViewPanel.Name = "mainViewPanel";
            this.mainViewPanel.Size = new System.Drawing.Size(112, 24);
            this.mainViewPanel.TabIndex = 4;
            this.mainViewPanel.Text = "Main View Panel";
            // 
            // ok
            // 
            this.ok.Location = new System.Drawing.Point(168, 200);
            this.ok.Name = "ok";
            this.ok.TabIndex = 1;
            this.ok.Text = "&Ok";
            this.ok.Click += new System.EventHandler(this.ok_Click);
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(253, 200);
            this.cancel.Name = "cancel";
            this.cancel.TabIndex = 1;
            this.cancel.Text = "&Cancel";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // ColorOptions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(336, 234);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox1,
            this.ok,
            this.cancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ColorOptions";
            this.Text = "Color options";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		private void browseStartColor_Click(object sender, System.EventArgs e)
		{
			// The label's own background is both the colour shown to the user and the colour later
			// applied.
			this.startColor.BackColor = this.colorDialog(this.startColor.BackColor);
		}

		private void browseEndColor_Click(object sender, System.EventArgs e)
		{
			this.endColor.BackColor = this.colorDialog(this.endColor.BackColor);
		}

		private void preview_Click(object sender, System.EventArgs e)
		{
			this.isNewColor = true;
			this.label4.Invalidate();
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			// Every checked area gets the same colour pair, passed as Color.ToString text, and the
			// chosen gradient mode. With no
			// box checked, the dialog closes without changing anything.
			if(header.Checked)
			{
				// A named colour goes over as text such as Color [Red], any other as Color [A=255,
				// R=..., G=..., B=...].
				this.page.ChangeColor("Header", "StartColor", this.startColor.BackColor.ToString());
				this.page.ChangeColor("Header", "EndColor", this.endColor.BackColor.ToString());
				this.page.ChangeColor("Header", "Gradient", this.gradientMode.SelectedItem.ToString());
			}
			if(separator.Checked)
			{
				this.page.ChangeColor("Separator", "StartColor", this.startColor.BackColor.ToString());
				this.page.ChangeColor("Separator", "EndColor", this.endColor.BackColor.ToString());
				this.page.ChangeColor("Separator", "Gradient", this.gradientMode.SelectedItem.ToString());
			}
			if(navigationBar.Checked)
			{
				this.page.ChangeColor("NavBar", "StartColor", this.startColor.BackColor.ToString());
				this.page.ChangeColor("NavBar", "EndColor", this.endColor.BackColor.ToString());
				this.page.ChangeColor("NavBar", "Gradient", this.gradientMode.SelectedItem.ToString());
			}
			if(mainViewPanel.Checked)
			{
				this.page.ChangeColor("MainPanel", "StartColor", this.startColor.BackColor.ToString());
				this.page.ChangeColor("MainPanel", "EndColor", this.endColor.BackColor.ToString());
				this.page.ChangeColor("MainPanel", "Gradient", this.gradientMode.SelectedItem.ToString());
			}

			// Closes whether or not any area was checked; no dialog result is set.
			this.Close();
		}
		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Returns the picked colour, or the current one when the user cancels.
		/// </summary>
		private Color colorDialog(Color current)
		{
			// The using block disposes the dialog on both return paths.
			using (ColorDialog colorDialog = new ColorDialog())
			{
				colorDialog.Color = current;
				if (colorDialog.ShowDialog() != DialogResult.OK) return current;

				return colorDialog.Color;
			}
		}

		private void label4_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(!this.isNewColor) {return;}
			Rectangle rect = this.label4.ClientRectangle;
			Region region = new Region(rect);
			
			// Enum.Parse succeeds because the combo items are spelled exactly as the
			// LinearGradientMode names.
			Brush brush = new LinearGradientBrush(this.label4.ClientRectangle, this.startColor.BackColor, this.endColor.BackColor, (LinearGradientMode)Enum.Parse(typeof(LinearGradientMode), this.gradientMode.SelectedItem.ToString()) );

            e.Graphics.FillRegion(brush, region);
			brush.Dispose();
			region.Dispose();
			this.isNewColor = false;
		}
	}
}
