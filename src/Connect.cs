/*
 * Dialog reporting a failed server connection. The caller sets Server and Exception, shows the
 * form, then reads DialogResult (Retry from Try again or Enter, Cancel from Cancel or Escape) and
 * the edited Server value. Both buttons only hide the form rather than dispose it, so its values
 * can still be read afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Zalvanix.ZMC.Base;

namespace Zalvanix.ZMC.Client
{
	public class Connect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnTryAgain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel llExceptionDetails;
        /// <summary>
        /// Set by the caller before showing the dialog; the details link passes it on as is.
        /// </summary>
        public Exception Exception { get; set; }
      
		private System.ComponentModel.Container components = null;

		public Connect()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Connect));
            this.label1 = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnTryAgain = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.llExceptionDetails = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(68, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cannot connect to the Server location:";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(68, 41);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(191, 21);
            this.txtServer.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Location = new System.Drawing.Point(265, 38);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(33, 24);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnTryAgain
            // 
            this.btnTryAgain.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnTryAgain.Location = new System.Drawing.Point(148, 81);
            this.btnTryAgain.Name = "btnTryAgain";
            this.btnTryAgain.Size = new System.Drawing.Size(72, 24);
            this.btnTryAgain.TabIndex = 3;
            this.btnTryAgain.Text = "Try again";
            this.btnTryAgain.Click += new System.EventHandler(this.btnTryAgain_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(226, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(50, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // llExceptionDetails
            // 
            this.llExceptionDetails.AutoSize = true;
            this.llExceptionDetails.Location = new System.Drawing.Point(9, 92);
            this.llExceptionDetails.Name = "llExceptionDetails";
            this.llExceptionDetails.Size = new System.Drawing.Size(88, 13);
            this.llExceptionDetails.TabIndex = 6;
            this.llExceptionDetails.TabStop = true;
            this.llExceptionDetails.Text = "Exception details";
            this.llExceptionDetails.Click += new System.EventHandler(this.llExceptionDetails_Click);
            // 
            // Connect
            // 
            this.AcceptButton = this.btnTryAgain;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 117);
            this.Controls.Add(this.llExceptionDetails);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnTryAgain);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Connect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}
		private void btnTryAgain_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
		}
		public string Server
		{
			get
			{
				// Trimmed so stray spaces typed by the user never reach the caller; the setter
				// stores its value untrimmed.
				return txtServer.Text.Trim();
			}
			set
			{
				txtServer.Text = value;
			}
		}

        private void llExceptionDetails_Click(object sender, EventArgs e)
        {
            ExpectedErrorDetailForm.Execute("Connection Exception Details", Exception, true);
        }
	}
}
