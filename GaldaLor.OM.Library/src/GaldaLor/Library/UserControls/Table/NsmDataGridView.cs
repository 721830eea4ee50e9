/*
 * Configures a DataGridView subclass as a read-only table with full-row selection, fill-width
 * columns and no row headers. It also keeps the alternating-row background in step with the system
 * high-contrast setting. The constructor applies the fixed settings, chooses the first alternating
 * colour through setHighContrastColors and subscribes to the static UserPreferenceChanged event,
 * whose handler makes that choice again; Dispose removes the subscription. SortByPreviousOrder
 * reapplies the grid's own current sort.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace GaldaLor.Library.UserControls.Table
{
    public class NsmDataGridView : DataGridView
    {
        #region AssignableDatagridvView.cs

        /// <summary>
        /// Container created by InitializeComponent and disposed together with the grid.
        /// </summary>
        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The event is static, so it holds a reference to this grid; removing the handler
                // here stops it from keeping the disposed grid reachable and from calling into it
                // later.
                Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(userPreferencesChanged);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Alternating row colour used while high contrast is off; the next field is used while it
        /// is on.
        /// </summary>
        private Color NormalContrastAlternating = SystemColors.ControlLight;
        private Color HighContrastAlternating = SystemColors.Window;

        public NsmDataGridView()
            : base()
        {
            InitializeComponent();

            this.RowHeadersVisible = false;
            this.AutoGenerateColumns = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.AllowDrop = false;

            // Cells enter edit mode only when code calls BeginEdit, so user clicks and keystrokes
            // never start editing.
            this.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            this.BackgroundColor = System.Drawing.Color.White;

            // USEREXPERIENCE this is where we check for high contrasts
            setHighContrastColors();
            Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(userPreferencesChanged);
        }

        private void setHighContrastColors()
        {
            // Checked again on every call, so switching high contrast on or off changes the
            // alternating colour the next time this runs.
            if (SystemInformation.HighContrast == true)
            {
                // In High Contrast Mode, the control colors for Alternating Rows are pretty bad, use Window background color instead
                this.AlternatingRowsDefaultCellStyle.BackColor = this.HighContrastAlternating;
            }
            else
            {
                this.AlternatingRowsDefaultCellStyle.BackColor = this.NormalContrastAlternating;
            }
        }

        private void userPreferencesChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
        {
            // Only the Desktop category triggers a colour check; every other preference change is
            // ignored.
            switch (e.Category)
            {
                // Let's keep an eye out for this, HighContrast may throw it
                case Microsoft.Win32.UserPreferenceCategory.Desktop:
                    this.setHighContrastColors();
                    break;
                default:
                    break;
            }
        }

        public void SortByPreviousOrder()
        {
            // Only a sort that the grid made itself in Automatic mode is reapplied; with no sorted
            // column or another sort mode nothing happens. The current SortOrder maps straight to
            // the direction, e.g. Descending stays Descending.
            if (SortedColumn != null
                && SortedColumn.SortMode == DataGridViewColumnSortMode.Automatic)
            {
                this.Sort(this.SortedColumn, 
                    (this.SortOrder == System.Windows.Forms.SortOrder.Ascending 
                        ? ListSortDirection.Ascending 
                        : ListSortDirection.Descending));
            }
        }
    }
}
