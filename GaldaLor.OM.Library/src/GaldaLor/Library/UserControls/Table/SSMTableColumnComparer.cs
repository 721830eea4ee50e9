/*
 * Lets a table sort rows by one typed column. The untyped Compare casts both arguments to T and
 * calls the typed Compare that a subclass supplies, so a value of another type throws
 * InvalidCastException. The result is flipped unless sortAscending is set.
 */
using System.Collections;

namespace GaldaLor.Library.UserControls.Table
{

    #region class SSMTableColumnComparer

    /// <summary>
    /// Lists view column sorter class.
    /// </summary>
    public abstract class SSMTableColumnComparer<T> : IComparer
    {
        #region Properties

        internal bool sortAscending;

        #endregion

        public abstract int Compare(T data1, T data2);

        public int Compare(object data1, object data2)
        {
            int retVal = Compare((T)data1,(T)data2);
            if (this.sortAscending)
            {
                return retVal;
            }
            else
            {
                // Flips the order for a descending sort: a typed result of 1 becomes -1.
                return retVal * -1;
            }
        }
    }

    #endregion
}
