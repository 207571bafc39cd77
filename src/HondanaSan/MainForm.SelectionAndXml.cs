/*
 * Gives the main form the distinct rows behind the grid's selected cells, and lazy XmlReader
 * helpers that hand out one subtree reader per non-empty element. All four are iterators, so
 * nothing runs until the caller enumerates them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace HondanaSan
{
    public partial class MainForm : Form
    {
        #region private method

        public delegate void ReportProgressHandler(object state);


        #endregion

        #region DataGridView1

        IEnumerable<DataGridViewRow> SelectRows
        {
            get
            {
                if (dataGridView1 == null)
                    yield break;

                // Used as a set: adding a row that is already present throws and the catch drops
                // it, so three selected cells in one row yield that row once.
                Dictionary<DataGridViewRow, object> rows = new Dictionary<DataGridViewRow, object>();
                foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                {
                    try
                    {
                        rows.Add(dataGridView1.Rows[cell.RowIndex], null);
                    }
                    catch
                    {
                    }
                }
                foreach(KeyValuePair<DataGridViewRow, object> pair in rows)
                {
                    yield return pair.Key;
                }
            }
        }
        IEnumerable<DataRow> SelectDataRows
        {
            get
            {

                foreach(var row in SelectRows)
                {
                    // Assumes the grid is bound so that each DataBoundItem is a DataRowView; any
                    // other item makes the cast throw.
                    yield return ((DataRowView)row.DataBoundItem).Row;
                }
            }
        }

        #endregion

        #region file read

        private IEnumerable<XmlReader> EnumerateSubtrees(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element ||
                    reader.IsEmptyElement == true)
                    continue;

                // The yielded reader is already on the element itself. When the caller resumes,
                // the loop below reads the subtree to its end so the outer reader continues after
                // the element; nested elements never come back as separate items.
                XmlReader subReader = reader.ReadSubtree();
                subReader.Read();
                yield return subReader;

                while (subReader.Read())
                {
                }
            }
        }

        private IEnumerable<XmlReader> EnumerateIDList(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element ||
                    reader.IsEmptyElement == true)
                    continue;

                // Unlike EnumerateSubtrees, nothing reads the subtree to its end, so where the
                // outer reader resumes depends on how far the caller read.
                XmlReader subReader = reader.ReadSubtree();
                subReader.Read();
                yield return subReader;
            }
        }

        #endregion // file read
    }
}
