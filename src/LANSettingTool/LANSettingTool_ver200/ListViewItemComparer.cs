/*
 * Orders two list view rows by the text in the column numbered Column, so a ListView can sort on
 * any chosen column.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace LANSettingTool
{
    /// <summary>
    /// リストビューの列ソート処理クラス
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        /// <summary>
        /// 並び替える列番号
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// 2行の指定列の文字列を比較する
        /// </summary>
        public int Compare(object x, object y)
        {
            ListViewItem itemx = (ListViewItem)x;
            ListViewItem itemy = (ListViewItem)y;
            // The comparison is culture-sensitive. Column must be a valid subitem index in both
            // rows, or the lookup throws ArgumentOutOfRangeException.
            return string.Compare(itemx.SubItems[Column].Text, itemy.SubItems[Column].Text);
        }
    }
}
