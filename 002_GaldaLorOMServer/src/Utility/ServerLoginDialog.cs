using System;
using System.Windows.Forms;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// Asks for the management server and the account to connect to it with, shown when a
    /// connection without credentials fails. The caller reads the values after ShowDialog and may
    /// show the same dialog again after a failed attempt; the fields keep what was entered.
    /// </summary>
    public partial class ServerLoginDialog : Form
    {
        public ServerLoginDialog()
        {
            InitializeComponent();
        }

        public string Server
        {
            get { return this.serverTextBox.Text.Trim(); }
            set { this.serverTextBox.Text = value; }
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
    }
}
