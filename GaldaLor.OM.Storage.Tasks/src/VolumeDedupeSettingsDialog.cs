using System;
using System.Windows.Forms;

using GaldaLor.Ontapi.Filer.Volume;

namespace GaldaLor.OM.Storage.Tasks
{
    /// <summary>
    /// Shows whether deduplication is enabled on a volume and what it is doing, and lets the user
    /// turn it on or off.
    /// </summary>
    public partial class VolumeDedupeSettingsDialog : Form
    {
        private const string EnabledState = "enabled";
        private const string IdleStatus = "idle";

        /// <summary>
        /// The enabled state read from the volume, to tell whether the user changed it.
        /// </summary>
        private bool initiallyEnabled;
        private string dedupeStatus = IdleStatus;

        public VolumeDedupeSettingsDialog()
        {
            InitializeComponent();
        }

        public string Controller
        {
            get { return this.controllerValueLabel.Text; }
            set { this.controllerValueLabel.Text = value; }
        }

        public string Volume
        {
            get { return this.volumeValueLabel.Text; }
            set { this.volumeValueLabel.Text = value; }
        }

        /// <summary>
        /// True unless the dialog was closed with OK.
        /// </summary>
        public bool Cancelled
        {
            get { return this.DialogResult != DialogResult.OK; }
        }

        public bool VolumeDedupeEnabled
        {
            get { return this.enableCheckBox.Checked; }
        }

        /// <summary>
        /// What deduplication is doing on the volume, e.g. "idle" or "active"; "idle" when the
        /// volume reports nothing.
        /// </summary>
        public string DedupeStatus
        {
            get { return dedupeStatus; }
        }

        /// <summary>
        /// The sis-info record wins over the volume's own sis state, as in the task's other
        /// dedupe checks. No record at all means dedupe is off.
        /// </summary>
        public void InitializeWithSisData(Sis sis)
        {
            initiallyEnabled = false;
            dedupeStatus = IdleStatus;
            if (sis != null)
            {
                if (sis.SisInfo != null)
                {
                    initiallyEnabled = EnabledState.Equals(sis.SisInfo.State, StringComparison.InvariantCultureIgnoreCase);
                    if (!String.IsNullOrEmpty(sis.SisInfo.Status))
                    {
                        dedupeStatus = sis.SisInfo.Status;
                    }
                }
                else
                {
                    initiallyEnabled = EnabledState.Equals(sis.State, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            this.enableCheckBox.Checked = initiallyEnabled;
            this.statusValueLabel.Text = dedupeStatus;
        }

        public bool SettingChanged()
        {
            return this.enableCheckBox.Checked != initiallyEnabled;
        }
    }
}
