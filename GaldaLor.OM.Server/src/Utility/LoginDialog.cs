using System.Windows.Forms;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// The account part of ServerLoginDialog and ControllerLoginDialog: a line naming what the login
    /// is for (its control added by the subclass), user name, password, domain, OK and Cancel. The
    /// caller may show the same dialog again after a failed login; the fields keep what was entered.
    /// </summary>
    public partial class LoginDialog : Form
    {
        protected LoginDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the title, the explaining text and the label of the first line, and adds the
        /// subclass's control of that line.
        /// </summary>
        protected void SetUp(string title, string explanation, string label, Control field)
        {
            this.Text = title;
            this.explainLabel.Text = explanation;
            this.fieldLabel.Text = label;
            field.TabIndex = 2;
            this.Controls.Add(field);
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
