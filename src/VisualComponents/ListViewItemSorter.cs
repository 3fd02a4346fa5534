/*
 * Orders ListView items by the text or tag of one sub-item column, for use as a list view's item
 * sorter. Compare type-checks both arguments, then returns 0, treating the items as equal, while
 * the column is negative, the order is None or either item lacks that column. Otherwise it builds
 * one IComparable key per item, using tags for both or text for both, compares the keys and flips
 * the sign for descending order. Column, SortOrder and UseTags are plain settable state, read
 * again on each comparison.
 */
namespace SharpAccessory.VisualComponents
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    ///     Specifies a custom sorter for a <i>ListView</i> control.
    /// </summary>
    public sealed class ListViewItemSorter : IComparer
    {
        //
        // Fields
        //

        SortOrder              sortOrder;
        bool                   useTags;
        int                    column;







        //
        // Properties
        //

        public int Column
        {
            get
            {
                return column;
            }

            set
            {
                column = value;
            }
        }

        public SortOrder SortOrder
        {
            get
            {
                return sortOrder;
            }

            set
            {
                sortOrder = value;
            }
        }

        public bool UseTags
        {
            get
            {
                return useTags;
            }

            set
            {
                useTags = value;
            }
        }








        //
        // Constructors
        //

        /// <summary>
        ///     Creates a comparer that sorts <i>ListView</i> items.
        /// </summary>
        public ListViewItemSorter()
        {
            sortOrder = SortOrder.None;
            useTags = false;
            // Column -1 together with SortOrder.None makes every comparison return 0 until a
            // caller sets both.
            column = -1;
        }








        //
        // Methods
        //

        /// <summary>
        ///     Compares two items.
        /// </summary>
        /// 
        /// <param name="x">
        ///     The first item to compare.
        /// </param>
        /// 
        /// <param name="y">
        ///     The second item to compare.
        /// </param>
        /// 
        /// <returns>
        ///     A value relative to the comparison of the items.
        /// </returns>
        public int Compare(object x, object y)
        {
            // The type check runs before the early returns, so an argument that is not a
            // ListViewItem throws even while sorting is switched off.
            EnsureIsListViewItem(x);
            EnsureIsListViewItem(y);

            if (column < 0)
            {
                return 0;
            }

            if (sortOrder == SortOrder.None)
            {
                return 0;
            }

            ListViewItem            itemX;
            ListViewItem            itemY;
            ListViewItem.ListViewSubItem subitemX;
            ListViewItem.ListViewSubItem subitemY;
            IComparable             keyX;
            IComparable             keyY;
            int                     result;

            itemX = (ListViewItem) x;
            itemY = (ListViewItem) y;

            // An item with fewer sub-items than Column + 1, for example two sub-items with Column
            // 2, compares equal to everything.
            if (itemX.SubItems.Count <= column)
            {
                return 0;
            }

            if (itemY.SubItems.Count <= column)
            {
                return 0;
            }

            subitemX = itemX.SubItems[column];
            subitemY = itemY.SubItems[column];

            // One shared decision keeps both keys of the same kind, so CompareTo never receives a
            // tag and a string together.
            bool                    tagsCompatible = CanUseTags(subitemX.Tag, subitemY.Tag);

            if (useTags && tagsCompatible)
            {
                keyX = (IComparable) subitemX.Tag;
            }
            else
            {
                // Text keys compare as strings, so "10" sorts before "9"; integer tags 10 and 9
                // sort the other way.
                keyX = subitemX.Text;
            }

            if (useTags && tagsCompatible)
            {
                keyY = (IComparable) subitemY.Tag;
            }
            else
            {
                keyY = subitemY.Text;
            }

            result = keyX.CompareTo(keyY);

            // Descending negates the ascending result, for example 1 becomes -1.
            if (sortOrder == SortOrder.Descending)
            {
                result = -result;
            }

            return result;
        }

        private bool CanUseTags(object x, object y)
        {
            if (x == null)
            {
                return false;
            }

            if (y == null)
            {
                return false;
            }

            // Tags must share an exact runtime type, so an int tag and a long tag fall back to
            // text for both items.
            if (x.GetType() != y.GetType())
            {
                return false;
            }

            if (x is IComparable)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void EnsureIsListViewItem(object item)
        {
            if (item is ListViewItem)
            {
                return;
            }

            throw new WrongTypeException(typeof(ListViewItem));
        }
    }
}
