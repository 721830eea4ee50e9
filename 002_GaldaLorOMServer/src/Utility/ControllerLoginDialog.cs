using System;
using System.Windows.Forms;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// Asks for the account to log in to one storage controller with. An empty user name means the
    /// caller uses the credentials stored for the controller instead (HasUsableLoginInfo). The
    /// caller shows the same dialog again after a failed login; the fields keep what was entered.
    /// </summary>
    public partial class ControllerLoginDialog : Form
    {
        public ControllerLoginDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The controller name or address the login is for, shown in the dialog.
        /// </summary>
        public string Controller
        {
            get { return this.controllerNameLabel.Text; }
            set { this.controllerNameLabel.Text = value; }
        }

        public string Userid
        {
            get { return this.useridTextBox.Text.Trim(); }
        }

        public string Password
        {
            get { return this.passwordTextBox.Text; }
        }

        public string Domain
        {
            get { return this.domainTextBox.Text.Trim(); }
        }

        /// <summary>
        /// True unless the dialog was closed with OK.
        /// </summary>
        public bool Cancelled
        {
            get { return this.DialogResult != DialogResult.OK; }
        }

        /// <summary>
        /// True when a user name was entered.
        /// </summary>
        public bool HasUsableLoginInfo()
        {
            return !String.IsNullOrEmpty(this.Userid);
        }
    }
}
