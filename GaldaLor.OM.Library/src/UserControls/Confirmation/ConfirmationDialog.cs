using System;
using System.Windows.Forms;

namespace GaldaLor.OM.Library.UserControls.Confirmation
{
    /// <summary>
    /// Confirmation dialog - asks the user to confirm an action. A subclass sets the title, the
    /// message and the confirm button text, and overrides confirmButton_Click to do the action.
    /// Cancel closes the dialog and does nothing else.
    /// </summary>
    public partial class ConfirmationDialog : Form
    {
        public ConfirmationDialog()
        {
            InitializeComponent();
        }

        protected void setDialogTitle(string title)
        {
            this.Text = title;
        }

        protected void setConfirmationMessage(string message)
        {
            this.messageLabel.Text = message;
        }

        protected void setConfirmButtonText(string text)
        {
            this.confirmButton.Text = text;
        }

        /// <summary>
        /// Wired to the confirm button by InitializeComponent; without an override the dialog just
        /// closes with DialogResult.OK.
        /// </summary>
        public virtual void confirmButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
