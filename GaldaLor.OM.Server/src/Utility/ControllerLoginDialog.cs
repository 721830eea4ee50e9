using System;
using System.Drawing;
using System.Windows.Forms;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// Asks for the account to log in to one storage controller with. An empty user name means the
    /// caller uses the credentials stored for the controller instead (HasUsableLoginInfo).
    /// </summary>
    public class ControllerLoginDialog : LoginDialog
    {
        private readonly Label controllerNameLabel = new Label();

        public ControllerLoginDialog()
        {
            this.controllerNameLabel.AutoEllipsis = true;
            this.controllerNameLabel.Location = new Point(100, 52);
            this.controllerNameLabel.Size = new Size(210, 17);
            SetUp("Controller Login", "Enter an account of the controller, or leave the user name empty to use the credentials stored for it.",
                "Controller:", this.controllerNameLabel);
        }

        /// <summary>
        /// The controller name or address the login is for, shown in the dialog.
        /// </summary>
        public string Controller
        {
            get { return this.controllerNameLabel.Text; }
            set { this.controllerNameLabel.Text = value; }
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
