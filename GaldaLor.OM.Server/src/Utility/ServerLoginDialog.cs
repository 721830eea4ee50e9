using System.Drawing;
using System.Windows.Forms;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// Asks for the management server and the account to connect to it with, shown when a
    /// connection without credentials fails. The caller reads the values after ShowDialog.
    /// </summary>
    public class ServerLoginDialog : LoginDialog
    {
        private readonly TextBox serverTextBox = new TextBox();

        public ServerLoginDialog()
        {
            this.serverTextBox.Location = new Point(100, 49);
            this.serverTextBox.Size = new Size(210, 20);
            SetUp("Connect to Management Server", "Enter the management server and an account that can connect to it.",
                "Server:", this.serverTextBox);
        }

        public string Server
        {
            get { return this.serverTextBox.Text.Trim(); }
            set { this.serverTextBox.Text = value; }
        }
    }
}
