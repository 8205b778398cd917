/*
 * Sorts ListView rows by the text in one column, and can be passed to the ListView as its sorter.
 * The rule depends on the column: some columns compare as integers, some as floats and the rest as
 * text. The sort direction comes from the ListView itself at each call. Rows whose text is "-"
 * sort ahead of all other rows in either direction.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace DalvaRio.KeywordCrawler
{
    class ListViewItemComparer : IComparer
    {
        private int col = -1;
        private int lastcol = -1;
        private ListView lv = null;
        /// <summary>
        /// The column can be changed between sorts, so one comparer instance serves every column
        /// header.
        /// </summary>
        public int Column
        {
            get { return this.col; }
            set { this.col = value; }
        }

        /// <summary>
        /// The ListView is kept so that Compare can read its current Sorting value on every call.
        /// </summary>
        public ListViewItemComparer(int column, ref ListView origin)
        {
            col = column;
            this.lv = origin;
        }

        public int Compare(object x, object y)
        {
            int returnVal = 0;

            string firstvalue = ((ListViewItem)x).SubItems[col].Text;
            string secondvalue = ((ListViewItem)y).SubItems[col].Text;
            // These early returns skip the descending flip below, so "-" rows stay first whichever
            // way the list is sorted, even ahead of empty cells.
            if (firstvalue == "-" && secondvalue == "-")
                return 0;
            if (firstvalue == "-")
                return -1;
            if (secondvalue == "-")
                return 1;
            // Empty values come first, otherwise compare by column type.
            if (firstvalue == "" && secondvalue != "")
            {
                returnVal = -1;
            }
            else if (firstvalue != "" && secondvalue == "")
            {
                returnVal = 1;
            }
            else if (firstvalue == "" && secondvalue == "")
            {
                returnVal = 0;
            }
            else
            {
                switch (col)
                {
                    // Numeric compare, so "9" sorts before "10", whereas a text compare would put
                    // "10" first; text that is not an integer makes int.Parse throw.
                    case 1:
                    case Form1.COL_PAGERANK:
                        returnVal = int.Parse(firstvalue).CompareTo(int.Parse(secondvalue));
                        break;
                    case Form1.COL_DENSITY:
                        // The float is parsed from the text minus its last two characters, so
                        // every value in this column must be at least two characters long and
                        // carry that ending.
                        returnVal = float.Parse(firstvalue.Substring(0, firstvalue.Length - 2)).CompareTo(float.Parse(secondvalue.Substring(0, secondvalue.Length - 2)));
                        break;
                    default:
                        // Both controls are text values, so just a straight string comparison.
                        returnVal = String.Compare(firstvalue, secondvalue, true, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                }
            }
            // If the Sort order is SortOrder.Descending, make the compare type negative so the display order is reversed.
            returnVal = (lv.Sorting == SortOrder.Descending) ? -returnVal : returnVal;

            lastcol = col;
            return returnVal;
        }
    }
}
