/*
 * Generic grid that binds a list of T objects through a BindingSource over an ArrayList, sorts
 * that list in place with the chosen column's comparer, and restores the user's selection after
 * each reload or re-sort. LoadData refills the list and calls Refresh, which re-sorts by
 * sortedColumn and reselects the rows whose bound items Compare equal to those remembered in
 * selectedObjects. processRowSelection is off during both, so the passing selection changes don't
 * overwrite that memory. CellFormatting asks each SSMTableColumn for its cell value, and image
 * cells are left to CellImage subscribers. A BackgroundWorker runs ApiDoWork off the UI thread and
 * then ApiWorkCompleted, and both are meant to be overridden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


namespace GaldaLor.Library.UserControls.Table
{
    /// <summary>
    /// This class sorts all rows, typically by updating the binding source.
    /// It may be overriden to implement Compare(T obj1, T obj2)
    /// </summary>
    public abstract class SSMTable<T> : NsmDataGridView
    {
        #region Public Members
        /// <summary>
        /// The column whose comparer and direction Refresh reapplies; it is null until a header
        /// click or SortColumn sets it, and while it is null Refresh does not sort.
        /// </summary>
        private SSMTableColumn<T> sortedColumn = null;

        private BackgroundWorker backgroundWorkerGetInfo;
        /// <summary>
        /// Only LoadData assigns this menu to rows, so changing it later has no effect on rows
        /// already loaded until the next LoadData.
        /// </summary>
        private ContextMenuStrip rowContextMenuStrip;
        private BindingSource dataSource;
        public ContextMenuStrip RowContextMenuStrip
        {
            get { return rowContextMenuStrip; }
            set { rowContextMenuStrip = value; }
        }
        /// <summary>
        /// Hides the base DataSource; the base grid is bound to the BindingSource held here.
        /// </summary>
        public new BindingSource DataSource
        {
            get { return dataSource; }
            // sortByColumn casts the inner DataSource of this BindingSource to ArrayList, so a
            // replacement must wrap an ArrayList or sorting throws a NullReferenceException.
            set { dataSource = value; base.DataSource = value; }
        }

        public T this[int index]
        {
            get
            {
                // Returns the bound item of the row at that grid index, so after a re-sort the
                // same index gives a different object; an index outside Rows throws.
                return (T)Rows[index].DataBoundItem;
            }
        }

        #region events
        // Delegate for event
        public delegate void OnTableSorted(object sender, EventArgs e);
        // event handler
        private event OnTableSorted tableSorted;
        /// <summary>
        /// Raised after a header-click sort or after SortColumn, once Refresh has re-sorted; the
        /// sender and arguments differ between the two callers.
        /// </summary>
        public event OnTableSorted TableSorted
        {
            add { tableSorted += value; }
            remove { tableSorted -= value; }
        }

        // Delegate for event
        public delegate void OnImageSet(object sender, EventArgs e, T item);
        // event handler
        private event OnImageSet cellImage;
        public event OnImageSet CellImage
        {
            add { cellImage += value; }
            remove { cellImage -= value; }
        }
        #endregion
        #endregion

        #region Private Members
        /// <summary>
        /// Bound items of the selected rows as last captured by OnSelectionChanged; Refresh and
        /// SelectRow use it to reselect rows by Compare rather than by index.
        /// </summary>
        private List<T> selectedObjects = new List<T>();
        /// <summary>
        /// False while LoadData or Refresh changes the selection, so OnSelectionChanged neither
        /// rebuilds selectedObjects nor raises SelectionChanged for those in-between states.
        /// </summary>
        private bool processRowSelection = true;
        #endregion
        #region Constructors
        public SSMTable(): base()
        {
            // Runs after the base constructor, so its AutoSize header height and AllCells row
            // sizing replace the settings made by the base class.
            InitializeComponent();

            this.StandardTab = true;
            
            dataSource = new BindingSource();
            // An ArrayList backs the binding so that sortByColumn can sort it in place with
            // ArrayList.Sort.
            dataSource.DataSource = new System.Collections.ArrayList();
            base.DataSource = dataSource;

            this.CellFormatting += new DataGridViewCellFormattingEventHandler(SSMTable_CellFormatting);
            this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(SSMTable_ColumnHeaderMouseClick);
            this.KeyDown += new KeyEventHandler(SSMTable_KeyDown);
        }
        #endregion

        #region overridden methods
        protected override void OnSelectionChanged(EventArgs e)
        {
            // While suppressed, base.OnSelectionChanged is skipped as well, so SelectionChanged
            // subscribers get no event; LoadData raises one itself at the end.
            if (processRowSelection == true)
            {
                selectedObjects.Clear();
                foreach (DataGridViewRow row in this.SelectedRows)
                {
                    selectedObjects.Add((T)row.DataBoundItem);
                }
                base.OnSelectionChanged(e);
            }
        }
        #endregion
        #region Abstract Methods
        public virtual bool Compare(T obj1, T obj2)
        {
            // The default calls Equals on obj1, which throws for a null obj1 when T is a reference
            // type; override it to match rows by key instead of identity.
            return obj1.Equals(obj2);
        }

        public virtual void ApiStartWork(SSMTable<T> table)
        {
            // A call made while the worker is busy is dropped without notice, and the worker
            // always receives this grid as its argument, whatever table is passed.
            if (backgroundWorkerGetInfo.IsBusy)
                return;
            backgroundWorkerGetInfo.RunWorkerAsync(this);
        }
        /// <summary>
        /// Runs on the BackgroundWorker's thread pool thread, so overrides must not touch the grid
        /// or other controls.
        /// </summary>
        public virtual void ApiDoWork()
        {

        }

        /// <summary>
        /// Called from RunWorkerCompleted, also after ApiDoWork has thrown; the exception itself is
        /// not passed on.
        /// </summary>
        public virtual void ApiWorkCompleted()
        {

        }
        #endregion

        public void LoadData(IEnumerable<T> objects)
        {
            // Suppressed so that clearing and refilling don't empty selectedObjects; Refresh then
            // reselects the previously selected items if they are in the new data.
            processRowSelection = false;

            DataSource.Clear();
            
            foreach (T t in objects)
            {
                Object obj = (Object)t;
                DataSource.Add(obj);
            }

            if (rowContextMenuStrip != null)
            {
                for (int i = 0; i < this.Rows.Count; i++)
                {
                    this.Rows[i].ContextMenuStrip = rowContextMenuStrip;
                }
            }
            this.Refresh();

            processRowSelection = true;
            // Rebuilds selectedObjects from the rows Refresh actually selected and raises
            // SelectionChanged once; with no input objects Refresh returns at once and this clears
            // selectedObjects.
            this.OnSelectionChanged(new EventArgs());
        }

        public override void Refresh()
        {
            // With no rows nothing is sorted or selected, and the base repaint is skipped too.
            if (this.Rows.Count <= 0)
                return;

            processRowSelection = false;

            if (sortedColumn != null)
            {
                sortByColumn(sortedColumn.sortedAscending);
            }
            if (selectedObjects.Count > 0)
            {
                foreach (DataGridViewRow row in Rows)
                {
                    foreach (T t in selectedObjects)
                    {
                        // A row ends up selected if any remembered object matches it: each miss
                        // deselects it, and the first hit selects it and stops. Example:
                        // selectedObjects holds A, and re-sorting moved A's row from index 0 to 3,
                        // so row 3 is selected and scrolled to the top.
                        if (Compare(t, (T)row.DataBoundItem))
                        {
                            row.Selected = true;
                            break;
                        }
                        else
                        {
                            row.Selected = false;                            
                        }
                    }
                }
              
                if (this.SelectedRows.Count > 0)
                    this.FirstDisplayedScrollingRowIndex = this.SelectedRows[0].Index;
                // Only a single selection moves the current cell, to the first cell of that row.
                if (this.SelectedRows.Count == 1)
                    this.CurrentCell = this.SelectedRows[0].Cells[0];
            }

            // Falls back to the first row, so after a refresh of a grid that has rows at least one
            // row is always selected.
            if (this.SelectedRows.Count == 0 && this.Rows.Count > 0)
            {
                this.Rows[0].Selected = true;
            }
            base.Refresh();

            processRowSelection = true;
        }
        public void SelectRow(T ObjectToSelect, bool bClearOldSelection)
        {
            // A null object is ignored and the current selection is left as it is.
            if (ObjectToSelect == null)
                return;
            if (bClearOldSelection == true)
            {
                this.ClearSelection();
                this.selectedObjects.Clear();
            }
            // Added before the search, so an object with no matching row stays remembered and a
            // later Refresh can select it, unless a selection change rebuilds the list first.
            selectedObjects.Add(ObjectToSelect);

            int selectedRow = -1;

            // Select the new object
            foreach (DataGridViewRow row in Rows)
            {
                if (Compare(ObjectToSelect, (T)row.DataBoundItem))
                {
                    row.Selected = true;
                    selectedRow = row.Index;
                    break;
                }
            }
            // Scrolls only when a row matched; -1 means no row did.
            if (selectedRow != -1)
            {
                this.FirstDisplayedScrollingRowIndex = selectedRow;
            }
            
        }

        private void sortByColumn(bool ascending)
        {
            // A column without a comparer, or an image column, leaves the order and the glyphs
            // unchanged.
            if (sortedColumn.Comparer == null)
            {
                return;
            }
            if (sortedColumn is DataGridViewImageColumn)
            {
                return;
            }
            sortedColumn.Comparer.sortAscending = ascending;

            (DataSource.DataSource as System.Collections.ArrayList).Sort(sortedColumn.Comparer);
            if (ascending == true)
            {
                sortedColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            }
            else
            {
                sortedColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
            }

            SSMTableColumn<T> col;
            foreach (DataGridViewColumn column in this.Columns)
            {
                // Every column that is not an image column is treated as an SSMTableColumn<T>, so
                // each such column must be of that type for the Equals call to work.
                if (column is DataGridViewImageColumn)
                    continue;
                col = column as SSMTableColumn<T>;
                if (!col.Equals(this.sortedColumn))
                {
                    col.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            // Stored on the column so that the next header click toggles from this direction.
            sortedColumn.sortedAscending = ascending;
        }

        #region Events
        void SSMTable_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicking an image column header does not sort.
            if (this.Columns[e.ColumnIndex] is DataGridViewImageColumn)
                return;

            sortedColumn = (SSMTableColumn<T>)this.Columns[e.ColumnIndex];
            // Each click flips the column's stored direction: a column last sorted ascending sorts
            // descending now. The flip happens, and TableSorted is raised, even when Refresh
            // returns early because the grid has no rows.
            sortedColumn.sortedAscending = !sortedColumn.sortedAscending;
            this.Refresh();
            if (tableSorted != null)
            {
                tableSorted(sender, e);
            }
        }



        void SSMTable_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            
            // Gets the bound item of the row being formatted; a null item leaves the cell with its
            // default formatting.
            T curObject = this[e.RowIndex];
            
            if (curObject == null)
                return;
            foreach(DataGridViewColumn column in this.Columns)
            {

                // Only the column whose index equals the cell's column index is handled; every
                // other pass of the loop does nothing.
                if(column.Index == e.ColumnIndex)
                {
                    if (this.Columns[e.ColumnIndex] is DataGridViewImageColumn == false)
                    {
                        if (column is SSMTableColumn<T>)
                        {
                            SSMTableColumn<T> ssmcolumn = column as SSMTableColumn<T>;
                            // The column works out the displayed value from the object; non-image
                            // columns of any other type keep the default value.
                            e.Value = ssmcolumn.getColumnValue(curObject);
                        }
                    }
                    else
                    {
                        // Image cells are filled by CellImage subscribers; with no subscriber they
                        // are left as they are.
                        if (cellImage != null)
                            cellImage(sender, e, curObject);
                    }
                }
            }
        }
        void SSMTable_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every row, and because selection is not suppressed here,
            // selectedObjects then holds all bound items.
            if (e.KeyCode == Keys.A)
            {
                if (e.Control == true)
                    this.SelectAll();
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorkerGetInfo = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            // 
            // backgroundWorkerGetInfo
            // 
            this.backgroundWorkerGetInfo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerGetInfo_DoWork);
            this.backgroundWorkerGetInfo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerGetInfo_RunWorkerCompleted);

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

            this.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)| System.Windows.Forms.AnchorStyles.Left)| System.Windows.Forms.AnchorStyles.Right);
            this.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }
        #endregion

        #region Event Handlers
        private void backgroundWorkerGetInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the grid passed by ApiStartWork, and its ApiDoWork runs here on the
            // worker thread.
            SSMTable<T> table = e.Argument as SSMTable<T>;
            table.ApiDoWork();
            e.Result = this;
        }

        private void backgroundWorkerGetInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompletedEventArgs.Result throws when the work failed, so it is read only
            // when Error is null; after a failure this grid is used directly.
            SSMTable<T> table = e.Error == null ? e.Result as SSMTable<T> : this;
            table.ApiWorkCompleted();
        }

        #endregion

        #region IPortConfigurable
        public void SortColumn(int columnIndex, bool isAscending)
        {
            // Unlike a header click, the direction is set rather than toggled; an image column
            // index does nothing, and an index outside Columns throws.
            if (!(Columns[columnIndex] is DataGridViewImageColumn))
            {
                sortedColumn = (SSMTableColumn<T>)Columns[columnIndex];
                sortedColumn.sortedAscending = isAscending;
                Refresh();
                if (tableSorted != null)
                {
                    // The event arguments imitate a left single click one pixel inside the header
                    // cell (row -1); for a column that is not on screen the rectangle is empty,
                    // which gives the point (1, 1).
                    Rectangle rect = this.GetColumnDisplayRectangle(columnIndex, true);
                    MouseEventArgs mouseE = new MouseEventArgs(MouseButtons.Left, 1, rect.Left+1, rect.Top+1, 0);

                    DataGridViewCellMouseEventArgs dgvArgs = new DataGridViewCellMouseEventArgs(columnIndex, -1, 0, 0, mouseE);
                    this.tableSorted(this, dgvArgs);
                }
            }
        }

        public void SortColumn(string columnName, bool isAscending)
        {
            foreach (DataGridViewColumn column in Columns)
            {
                // Matches the header text exactly and case-sensitively; the first matching column
                // is used, and no match does nothing.
                if (column.HeaderText == columnName)
                {
                    this.SortColumn(column.Index, isAscending);
                    break;
                }
            }
        }
        #endregion


    }
}
