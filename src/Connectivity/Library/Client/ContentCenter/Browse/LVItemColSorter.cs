/*
 * Compares two ListViewItems for a column sort. For column 0, configured libraries come before
 * unconfigured ones, read from each item's Tag, which must be a LibInfo, and ties fall back to the
 * text of column 1. Other columns compare their own sub-item text, ignoring case. Descending order
 * negates the result, and any order other than ascending or descending makes all items compare
 * equal.
 */
using System.Collections;
using System.Windows.Forms;

namespace Connectivity.Library.Client.ContentCenter.Browse
{
    class LVItemColSorter : IComparer
    {
        private int m_col;
        private SortOrder m_orderOfSort;
        private CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();


        public int SortColumn
        {
            set { m_col = value; }
            get { return m_col; }
        }

        public SortOrder OrderOfSort
        {
            set { m_orderOfSort = value; }
            get { return m_orderOfSort; }
        }

        public LVItemColSorter()
        {
            m_col = 0;
            m_orderOfSort = SortOrder.Ascending;
        }

        public LVItemColSorter(int col, SortOrder order)
        {
            m_col = col;
            m_orderOfSort = order;
        }

        public int Compare(object obj1, object obj2)
        {
            ListViewItem item1 = (obj1 as ListViewItem);
            ListViewItem item2 = (obj2 as ListViewItem);

            int compareResult = 0;
            int sortCol = m_col;
            // E.g. a configured B sorts before an unconfigured A in ascending order and after it
            // in descending order.
            if (m_col == 0)
            {
                LibInfo info1 = item1.Tag as LibInfo;
                LibInfo info2 = item2.Tag as LibInfo;
                if ((info1.Configured) && (!info2.Configured))
                {
                    compareResult = -1;
                }
                else if ((!info1.Configured) && (info2.Configured))
                {
                    compareResult = 1;
                }
                sortCol = 1;
            }

            if (compareResult == 0)
            {
                compareResult = comparer.Compare(item1.SubItems[sortCol].Text, item2.SubItems[sortCol].Text);
            }

            if (m_orderOfSort == SortOrder.Ascending)
            {
                return compareResult;
            }
            else if (m_orderOfSort == SortOrder.Descending)
            {
                return (-compareResult);
            }
            else
            {
                return 0;
            }
        }

    }
}
