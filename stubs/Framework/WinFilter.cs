// Stand-in for the Romens framework's filter control (Romens.Common.Win.Controls.WinFilter) on a DataGridView:
// one row a condition (关系 并且/或者, 字段, 比较, 值) on the columns given as "[标题,字段][标题,字段]...";
// GetFilter gives the conditions as a SQL WHERE text, GetGridString/SetGridString keep them as text (one
// condition a line, its cells separated by tabs).
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Romens.Common.Win.Controls
{
    public enum FilterType
    {
        Relation
    }

    /// <summary>A column that the conditions can be set on: the caption shown and the field in the SQL.</summary>
    public class FilterColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
    }

    public class WinFilter : ControlBase
    {
        private static readonly string[] Operators = { "=", "<>", ">", ">=", "<", "<=", "包含" };
        private readonly DataGridView grid = new DataGridView();
        private readonly DataGridViewComboBoxColumn fieldColumn = new DataGridViewComboBoxColumn();
        private readonly List<FilterColumn> filterColumns = new List<FilterColumn>();

        public WinFilter()
        {
            DataGridViewComboBoxColumn relation = new DataGridViewComboBoxColumn();
            relation.HeaderText = "关系";
            relation.Items.AddRange("并且", "或者");
            fieldColumn.HeaderText = "字段";
            DataGridViewComboBoxColumn compare = new DataGridViewComboBoxColumn();
            compare.HeaderText = "比较";
            compare.Items.AddRange(Operators);
            DataGridViewTextBoxColumn value = new DataGridViewTextBoxColumn();
            value.HeaderText = "值";
            grid.Columns.AddRange(relation, fieldColumn, compare, value);
            grid.Dock = DockStyle.Fill;
            grid.DataError += delegate { };
            Controls.Add(grid);
        }

        public string Edition { get; set; }
        public string FilterDescription { get; set; }
        public FilterType FilterDescriptionType { get; set; }
        public bool ForUltraGrid { get; set; }
        public bool UseOperator { get; set; }
        public bool IsSQLWhere { get; set; }

        public List<FilterColumn> FilterColumns
        {
            get { return filterColumns; }
        }

        /// <summary>"[标题,字段][标题,字段]..." as columns.</summary>
        public List<FilterColumn> convertFormatStrToColumnsType(string format)
        {
            List<FilterColumn> columns = new List<FilterColumn>();
            foreach (string part in (format ?? "").Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] items = part.Split(',');
                if (items.Length > 1)
                    columns.Add(new FilterColumn { Caption = items[0].Trim(), FieldName = items[1].Trim() });
            }
            return columns;
        }

        /// <summary>The columns offered in 字段.</summary>
        public void SetColumns()
        {
            fieldColumn.Items.Clear();
            foreach (FilterColumn column in filterColumns)
                fieldColumn.Items.Add(column.Caption);
        }

        public void ClearFilter()
        {
            grid.Rows.Clear();
        }

        /// <summary>The conditions as SQL: field op 'value' (包含: like '%value%'), joined by And / Or.</summary>
        public string GetFilter(FilterType type)
        {
            StringBuilder sql = new StringBuilder();
            foreach (DataGridViewRow row in grid.Rows)
            {
                FilterColumn column = filterColumns.Find(delegate(FilterColumn c) { return c.Caption == Convert.ToString(row.Cells[1].Value); });
                string op = Convert.ToString(row.Cells[2].Value);
                if (row.IsNewRow || column == null || op.Length == 0)
                    continue;
                string value = Convert.ToString(row.Cells[3].Value).Replace("'", "''");
                if (sql.Length > 0)
                    sql.Append(Convert.ToString(row.Cells[0].Value) == "或者" ? " Or " : " And ");
                sql.Append(op == "包含" ? column.FieldName + " like '%" + value + "%'" : column.FieldName + " " + op + " '" + value + "'");
            }
            return sql.ToString();
        }

        public string GetGridString()
        {
            StringBuilder text = new StringBuilder();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (!row.IsNewRow)
                    text.Append(row.Cells[0].Value + "\t" + row.Cells[1].Value + "\t" + row.Cells[2].Value + "\t" + row.Cells[3].Value + "\n");
            }
            return text.ToString();
        }

        public void SetGridString(string text)
        {
            grid.Rows.Clear();
            foreach (string line in text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                grid.Rows.Add(line.Split('\t'));
        }
    }
}
