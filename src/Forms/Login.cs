/*
 * Checks a user name and password against the project's user table. On success it raises one of
 * two events carrying the user's access rights and access duration. The OK button calls
 * ValidateUser, and callers can also call it with automatic set to log in the Windows user without
 * showing the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvanix.ZMC.Server;

namespace Zalvanix.ZMC.Client
{
    public delegate void LogStatusEventHandler(object sender, UserLogEventArgs e);

    /// <summary>
    /// Event data for both login events; AccessDuration is 0 for ordinary logins.
    /// </summary>
    public class UserLogEventArgs : EventArgs
    {
        public UserLogEventArgs(AccessRights rights, short accessDuration)
        {
            Rights = rights;
            AccessDuration = accessDuration;
        }

        public AccessRights Rights { get; }
        public short AccessDuration { get; }
    }

    public class Login : Form
    {
        private readonly IProjectServer projectServer;
        private Label lblUserName;
        private Label lblPassword;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public event LogStatusEventHandler UserLogged;
        public event LogStatusEventHandler SpecialAccess;

        public Login(IProjectServer projectServer)
        {
            this.projectServer = projectServer;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblUserName.Location = new Point(12, 15);
            this.lblUserName.Size = new Size(80, 20);
            this.lblUserName.Text = "User name:";
            this.lblPassword.Location = new Point(12, 45);
            this.lblPassword.Size = new Size(80, 20);
            this.lblPassword.Text = "Password:";
            this.txtUserName.Location = new Point(95, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(180, 20);
            this.txtPassword.Location = new Point(95, 42);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(180, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            this.btnOK.Location = new Point(119, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(200, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(290, 110);
            this.Controls.AddRange(new Control[] { this.lblUserName, this.lblPassword, this.txtUserName, this.txtPassword, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Login";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // automatic: the Windows user name is tried, and only a user without a password is accepted.
        public bool ValidateUser(bool automatic)
        {
            string userName = automatic ? Environment.UserName : txtUserName.Text.Trim();
            string password = automatic ? "" : txtPassword.Text;
            DataTable users = projectServer.GetDataServer().GetUserData().Tables[0];
            // Names match case-insensitively, and the first matching row wins.
            DataRow user = users.AsEnumerable().FirstOrDefault(r => string.Equals(r["username"].ToString(), userName, StringComparison.InvariantCultureIgnoreCase));
            // A null stored password counts as empty, and passwords are compared exactly, case
            // included.
            if (user == null || (user["password"] == DBNull.Value ? "" : user["password"].ToString()) != password)
                return false;

            AccessRights rights = new AccessRights(user["securitylevel"].ToString(), user["username"].ToString());
            short duration = user["accessduration"] == DBNull.Value ? (short)0 : Convert.ToInt16(user["accessduration"]);
            UserLogEventArgs args = new UserLogEventArgs(rights, duration);
            // A positive duration routes the login to SpecialAccess instead of UserLogged, and a
            // missing duration counts as 0. Handlers run before true is returned.
            if (duration > 0)
                SpecialAccess?.Invoke(this, args);
            else
                UserLogged?.Invoke(this, args);
            return true;
        }

        /// <summary>
        /// OK has no DialogResult of its own, so a failed check leaves the dialog open with the
        /// password selected for retyping.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (ValidateUser(false))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show(this, "Invalid user name or password", "Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            txtPassword.SelectAll();
            txtPassword.Focus();
        }
    }
}
