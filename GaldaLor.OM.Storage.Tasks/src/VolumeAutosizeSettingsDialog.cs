using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using GaldaLor.Ontapi.Filer.Volume;

namespace GaldaLor.OM.Storage.Tasks
{
    /// <summary>
    /// Shows a volume's current size and autosize settings and lets the user change them. Sizes
    /// are read and handed back in the controller's form, a whole number and a unit letter
    /// (k, m, g or t), e.g. "200g".
    /// </summary>
    public partial class VolumeAutosizeSettingsDialog : Form
    {
        /// <summary>
        /// Unit letters in the order of the unit combo box items (KB, MB, GB, TB).
        /// </summary>
        private static readonly string[] units = { "k", "m", "g", "t" };

        private static readonly Regex sizePattern = new Regex(@"^\s*([0-9]+)\s*([kmgtKMGT]?)\s*$");

        public VolumeAutosizeSettingsDialog()
        {
            InitializeComponent();
            this.maxSizeUnitComboBox.SelectedIndex = 2;
            this.incrementUnitComboBox.SelectedIndex = 2;
            updateSizeControls();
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

        public bool VolumeAutosizeEnabled
        {
            get { return this.enableCheckBox.Checked; }
        }

        public void InitializeWithSizeData(VolumeSizeResult size)
        {
            this.currentSizeValueLabel.Text = size.VolumeSize;
        }

        public void InitializeWithAutosizeData(VolumeAutosizeGetResult autosize)
        {
            this.enableCheckBox.Checked = autosize.IsEnabled ?? false;
            setSize(autosize.MaximumSize, this.maxSizeTextBox, this.maxSizeUnitComboBox);
            setSize(autosize.IncrementSize, this.incrementTextBox, this.incrementUnitComboBox);
            updateSizeControls();
        }

        /// <summary>
        /// False when the maximum size is not a whole number above zero.
        /// </summary>
        public bool GetZAPIVolumeMaxSizeString(out string maxSize)
        {
            return getSize(this.maxSizeTextBox, this.maxSizeUnitComboBox, out maxSize);
        }

        /// <summary>
        /// False when the increment is not a whole number above zero.
        /// </summary>
        public bool GetZAPIVolumeSizeIncrementString(out string increment)
        {
            return getSize(this.incrementTextBox, this.incrementUnitComboBox, out increment);
        }

        /// <summary>
        /// Splits e.g. "8g" into 8 and GB; a value without a unit counts as kilobytes. A missing or
        /// unreadable value leaves the fields as they are.
        /// </summary>
        private static void setSize(string size, TextBox numberBox, ComboBox unitBox)
        {
            if (String.IsNullOrEmpty(size))
            {
                return;
            }
            Match m = sizePattern.Match(size);
            if (!m.Success)
            {
                return;
            }
            numberBox.Text = m.Groups[1].Value;
            string unit = m.Groups[2].Value.ToLowerInvariant();
            unitBox.SelectedIndex = unit.Length == 0 ? 0 : Array.IndexOf(units, unit);
        }

        private static bool getSize(TextBox numberBox, ComboBox unitBox, out string size)
        {
            size = null;
            long number;
            if (!long.TryParse(numberBox.Text.Trim(), out number) || number <= 0)
            {
                return false;
            }
            size = number + units[unitBox.SelectedIndex];
            return true;
        }

        private void updateSizeControls()
        {
            bool enabled = this.enableCheckBox.Checked;
            this.maxSizeTextBox.Enabled = enabled;
            this.maxSizeUnitComboBox.Enabled = enabled;
            this.incrementTextBox.Enabled = enabled;
            this.incrementUnitComboBox.Enabled = enabled;
        }

        private void enableCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            updateSizeControls();
        }
    }
}
