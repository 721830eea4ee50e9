using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;

namespace GaldaLor.OM.Library.UserControls.Error
{
    /// <summary>
    /// Error dialog - dialog to display error messages with more informations about the exceptions 
    /// thrown
    /// </summary>
    public partial class ErrorDialog : Form
    {
        /// <summary>
        /// Index of the entry on screen. InitValues keeps it in 0..Count-1, and the paging buttons
        /// are enabled only while a step stays in range.
        /// </summary>
        private List<ErrorDetails> errorDetailsList;
        private int currentItem;
     
        /// <summary>
        /// initialize the error details dialog and populate the details info  
        /// </summary>
        /// <param name="errorDetails">error detail object</param> 
        public ErrorDialog(ErrorDetails errorDetails)
        {
            errorDetailsList = new List<ErrorDetails>();
            errorDetailsList.Add(errorDetails);

            Init(errorDetailsList, 0);
        }

        /// <summary>
        /// initialize the error dialog object 
        /// <param name="errorDetailsList">list of error details object</param>
        /// <param name="currentItem">current item index</param> 
        /// </summary>
        public ErrorDialog(List<ErrorDetails> errorDetailsList, int currentItem)
        {
            // Opens on the requested entry.
            Init(errorDetailsList, currentItem);
        }

        /// <summary>
        /// show the error dialog 
        /// </summary>
        /// <param name="errorDetails">error detail object</param> 
        public static void  ShowDialog(ErrorDetails errorDetails)
        {
            ErrorDialog errDialog = new ErrorDialog(errorDetails);
            // With no arguments this resolves to the inherited modal Form.ShowDialog, not to the
            // static overload.
            errDialog.ShowDialog();
        }

        /// <summary>
        /// show the error dialog 
        /// </summary>
        /// <param name="errorDetailsList">list of error details object</param>
        /// <param name="currentItem">current item index</param> 

        public static void  ShowDialog(List<ErrorDetails> errorDetailsList, int currentItem)
        {
            ErrorDialog errDialog = new ErrorDialog(errorDetailsList, currentItem);
            errDialog.ShowDialog();
        }

        /// <summary>
        /// Order matters. The controls must exist before InitValues sets the button states and
        /// FillErrorDetails writes text, and the panel toggle starts from whatever btnToggle text
        /// the resources set.
        /// </summary>
        private void Init(List<ErrorDetails> errorDetailsList, int currentItem)
        {
            this.InitializeComponent();
            InitValues(errorDetailsList, currentItem);
            FillErrorDetails();
            ShowAndHideDetailedPanel();
        }



        private void InitValues(List<ErrorDetails> errorDetailsList, int currentItem)
        {
            this.errorDetailsList = errorDetailsList;
            
            btnPrev.Enabled = false;
            
            // With one entry or none, both paging buttons stay disabled and the index is 0.
            if (errorDetailsList == null || errorDetailsList.Count <= 1)
            {
				this.currentItem = 0;
                btnNext.Enabled = false;
                return;
            }

            btnNext.Enabled = true;
            // Out-of-range indexes are clamped. For example, with Count 3, an index of 5 becomes 2
            // and -1 becomes 0.
            if (currentItem < 0)
            {
                this.currentItem = 0;
			}
            else if (currentItem >= errorDetailsList.Count)
            {
				this.currentItem = errorDetailsList.Count - 1;
			}
			else 
			{
				this.currentItem = currentItem;
			}
            btnPrev.Enabled = this.currentItem > 0;
            btnNext.Enabled = this.currentItem < errorDetailsList.Count - 1;
       }

        /// <summary>
        ///  Obtain the error details from the error details object, 
        /// parse the stack trace and populate the message on the UI
        /// </summary>
        private void FillErrorDetails()
        {
            // A null or empty list leaves the designer's text in place.
            if (errorDetailsList == null || errorDetailsList.Count == 0)
            {
                // nothing to do
                return;
            }
            ErrorDetails errorDetails = errorDetailsList[currentItem];
            
            // A null entry leaves the previous message text showing, while the details fall back
            // to the placeholder lines.
            if (errorDetails != null)
            {
                this.messageText.Text = errorDetails.GetMessage();
            }
            // Puts the caret at the start so no text appears selected.
            this.messageText.Select(0, 0);

            // Format details text
            StringBuilder builder = new StringBuilder();
            // Produces "=== DETAILS ===", the details, a blank line, "=== CORRECTIVE ACTION ===",
            // then the action.
            builder.Append("=== DETAILS ===");
            builder.Append(Environment.NewLine);
            if (errorDetails != null)
            {
                builder.Append(errorDetails.GetDetails());
            }
            else
            {
                builder.Append("No error details found");
            }
            builder.Append(Environment.NewLine);
            builder.Append(Environment.NewLine);
            builder.Append("=== CORRECTIVE ACTION ===");
            builder.Append(Environment.NewLine);

            if (errorDetails != null)
            {
                builder.Append(errorDetails.GetCorrectiveAction());
            }
            else
            {
                builder.Append("No corrective action found");
            }
            
            this.detailText.Text = builder.ToString();
            this.detailText.SelectionStart = 0;
        }

        /// <summary>
        /// copy the details message to the clipboard
        /// </summary>
        private void copyStackTrace()
        {
            if (errorDetailsList == null || errorDetailsList.Count == 0)
            {
                // nothing to do
                return;
            }
            ErrorDetails errorDetails = errorDetailsList[currentItem];
            ErrorUtils.copyErrorDetailsToClipboard(errorDetails);
        }

        /// <summary>
        /// Fires when a user clicks the show/hide button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnToggle_Click(object sender, EventArgs e)
        {
            ShowAndHideDetailedPanel();
        }

        /// <summary>
        /// On link clicked 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkStackTrace_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            copyStackTrace();
        }

        /// <summary>
        /// dismiss the dialog box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Close ends the modal loop on every runtime; under Mono hiding the dialog ends it but
            // leaves the owner's windows disabled.
            this.Close();
        }

        /// <summary>
        /// toggle the display of the details
        /// </summary>
        private void ShowAndHideDetailedPanel()
        {
            // Only the two resource strings are recognised. Any other button text leaves the size
            // unchanged. The dialog is 476x153 collapsed and 476x417 expanded.
            if (btnToggle.Text == GaldaLor.OM.Library.Properties.Resources.Error_Dialog_Hide)
            {
                this.panelSeparator.Visible = false;
                this.btnToggle.Text = GaldaLor.OM.Library.Properties.Resources.Error_Dialog_Show;
                this.Size = new System.Drawing.Size(476, 153);
            }
            else if (btnToggle.Text == GaldaLor.OM.Library.Properties.Resources.Error_Dialog_Show)
            {
                this.panelSeparator.Visible = true;
                this.btnToggle.Text = GaldaLor.OM.Library.Properties.Resources.Error_Dialog_Hide;
                this.Size = new System.Drawing.Size(476, 417);
            }
        }


        private void btnPrev_Click(object sender, EventArgs e)
        {
            // No bounds check here. The handler relies on the button being disabled at index 0.
            currentItem--;
            FillErrorDetails();
            if (currentItem == 0)
            {
                this.btnPrev.Enabled = false;
            }
            else
            {
                this.btnPrev.Enabled = true;
            }
            if (currentItem == errorDetailsList.Count - 1)
            {
                this.btnNext.Enabled = false;
            }  
            else
            {
                this.btnNext.Enabled = true; 
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // No bounds check here. The handler relies on the button being disabled on the last
            // entry.
            currentItem++;
            FillErrorDetails();
            if (currentItem == 0)
            {
                this.btnPrev.Enabled = false;
            }
            else
            {
                this.btnPrev.Enabled = true;
            }

            if (currentItem == errorDetailsList.Count - 1)
            {
                this.btnNext.Enabled = false;
            }
            else
            {
                this.btnNext.Enabled = true;
            }
        }

    }
}
