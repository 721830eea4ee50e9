/*
 * Abstract DataGridView column that turns a row object of type T into a cell value through
 * getColumnValue and holds an optional comparer that decides whether the column can be sorted.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace GaldaLor.Library.UserControls.Table
{
    public abstract class SSMTableColumn<T>: DataGridViewColumn
    {
        internal bool sortedAscending = false;
        private SSMTableColumnComparer<T> columnComparer;

        public abstract object getColumnValue(T rowObject);

        public SSMTableColumnComparer<T> Comparer
        {
            get
            {
                return columnComparer;
            }
            set
            {
                columnComparer = value;
                // Programmatic mode leaves sorting to code calling Sort; assigning null makes the
                // column unsortable.
                if (columnComparer != null)
                {
                    SortMode = DataGridViewColumnSortMode.Programmatic;
                }
                else
                {
                    SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
        }
    }
}
