// Stand-in for the Romens framework's data grid (Romens.Common.Win.Controls.BrowGrid, a DevExpress grid in the
// framework) on a WinForms DataGridView: DataGrid is the grid control, advGridView the view with the members the
// project calls. Row numbers are those of the rows as shown; the user selects one row or several (Ctrl/Shift),
// which SelectedRows gives. Columns whose ExtendedProperties name Summary=SUM
// are summed in the line below the grid.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Romens.RCP.NET;

namespace Romens.Common.Win.Controls
{
    public class BrowGrid : UserControl
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly Label summary = new Label();
        private readonly GridView view;

        public BrowGrid()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = true;
            Controls.Add(grid);
            summary.Dock = DockStyle.Bottom;
            summary.Visible = false;
            Controls.Add(summary);
            view = new GridView(grid);
        }

        public object CtrlObject { get; set; }
        public object GridColor { get; set; }
        public object MyProperty { get; set; }
        public string FacadeURL { get; set; }
        public string KeyField { get; set; }
        public string NetInfo { get; set; }
        public string RemoteDataType { get; set; }
        public string RemoteUserGuid { get; set; }
        public string TipCaption { get; set; }
        public bool ShowCaption { get; set; }
        public bool IsUseColumnColor { get; set; }
        public emLinkType LinkType { get; set; }
        public DateTime SysDate { get; set; }

        public bool IsAllowSelected { get; set; }

        public DataGridView DataGrid
        {
            get { return grid; }
        }

        public GridView advGridView
        {
            get { return view; }
        }

        public void BoundToDataTable(DataTable table)
        {
            grid.DataSource = null;
            grid.DataSource = table;
            HideColumns(table);
            string sums = "";
            foreach (DataColumn column in table.Columns)
            {
                if (Convert.ToString(column.ExtendedProperties["Summary"]) == "SUM")
                    sums += "  " + column.ColumnName + ": " + table.Compute("Sum([" + column.ColumnName + "])", "");
            }
            summary.Text = "合计" + sums;
            summary.Visible = sums.Length > 0;
        }

        public void BoundToDataSet(DataSet ds, string tableName)
        {
            BoundToDataTable(ds.Tables[tableName]);
        }

        private void HideColumns(DataTable table)
        {
            foreach (DataColumn column in table.Columns)
            {
                if (grid.Columns.Contains(column.ColumnName) && Convert.ToString(column.ExtendedProperties["Hidden"]) == "1")
                    grid.Columns[column.ColumnName].Visible = false;
            }
        }

        public int RowCount()
        {
            return grid.Rows.Count;
        }

        public int[] SelectedRows()
        {
            return view.GetSelectedRows();
        }

        public int SelectedRowsCount()
        {
            return view.GetSelectedRows().Length;
        }

        public object GetCellText(int row, string column)
        {
            return view.GetRowCellValue(row, column);
        }

        public object GetCellText(string column)
        {
            return grid.CurrentRow == null ? null : GetCellText(grid.CurrentRow.Index, column);
        }

        public void SetCellText(string column, string value)
        {
            DataRowView item = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (item != null)
                item.Row[column] = value;
        }

        public void ClearAll()
        {
            grid.ClearSelection();
        }
    }

    /// <summary>The grid view (DevExpress GridView in the framework) over the DataGridView.</summary>
    public class GridView
    {
        private readonly DataGridView grid;

        public GridView(DataGridView grid)
        {
            this.grid = grid;
            OptionsSelection = new GridOptionsSelection(grid);
            Columns = new GridColumnCollection(grid);
        }

        public GridColumnCollection Columns { get; private set; }

        /// <summary>The value of the field in the row as shown; null when there is no such row or field.</summary>
        public object GetRowCellValue(int row, string fieldName)
        {
            DataRowView item = row >= 0 && row < grid.Rows.Count ? grid.Rows[row].DataBoundItem as DataRowView : null;
            return item == null || !item.Row.Table.Columns.Contains(fieldName) ? null : item.Row[fieldName];
        }

        public GridOptionsSelection OptionsSelection { get; private set; }

        public void BestFitColumns()
        {
            grid.AutoResizeColumns();
        }

        /// <summary>
        /// Also makes the row the current one and moves focus there, unlike DevExpress SelectRow,
        /// which adds the row to the selection without moving focus.
        /// </summary>
        public void SelectRow(int row)
        {
            if (row >= 0 && row < grid.Rows.Count)
            {
                grid.CurrentCell = grid.Rows[row].Cells[FirstVisibleColumn()];
                grid.Rows[row].Selected = true;
            }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                    return column.Index;
            }
            return 0;
        }

        /// <summary>The selected rows in the order shown; the current row when none is selected.</summary>
        public int[] GetSelectedRows()
        {
            List<int> rows = new List<int>();
            foreach (DataGridViewRow row in grid.SelectedRows)
                rows.Add(row.Index);
            if (rows.Count == 0 && grid.CurrentRow != null)
                rows.Add(grid.CurrentRow.Index);
            rows.Sort();
            return rows.ToArray();
        }
    }

    public class GridOptionsSelection
    {
        private readonly DataGridView grid;

        public GridOptionsSelection(DataGridView grid)
        {
            this.grid = grid;
        }

        public bool MultiSelect
        {
            get { return grid.MultiSelect; }
            set { grid.MultiSelect = value; }
        }
    }

    /// <summary>The view's columns (GridColumn in the framework): by position or by field name.</summary>
    public class GridColumnCollection
    {
        private readonly DataGridView grid;

        public GridColumnCollection(DataGridView grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return grid.Columns.Count; }
        }

        public GridColumn this[int index]
        {
            // Each call builds a new wrapper, so two reads of one column give different objects,
            // unlike the DevExpress collection, which returns the same column object each time.
            get { return new GridColumn(grid.Columns[index]); }
        }

        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName); }
        }

        /// <summary>The column showing that field; null when none does.</summary>
        public GridColumn ColumnByFieldName(string fieldName)
        {
            // Matches the column's Name as well as its bound field, where DevExpress
            // ColumnByFieldName looks only at FieldName.
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.DataPropertyName == fieldName || column.Name == fieldName)
                    return new GridColumn(column);
            }
            return null;
        }

        public void Clear()
        {
            grid.Columns.Clear();
        }
    }

    public class GridColumn
    {
        private readonly DataGridViewColumn column;

        public GridColumn(DataGridViewColumn column)
        {
            this.column = column;
            OptionsColumn = new GridOptionsColumn(column);
        }

        public string FieldName
        {
            get { return column.DataPropertyName; }
        }

        public int Width
        {
            get { return column.Width; }
            set { column.Width = value; }
        }

        public GridOptionsColumn OptionsColumn { get; private set; }
    }

    public class GridOptionsColumn
    {
        private readonly DataGridViewColumn column;

        public GridOptionsColumn(DataGridViewColumn column)
        {
            this.column = column;
        }

        public bool AllowEdit
        {
            get { return !column.ReadOnly; }
            set { column.ReadOnly = !value; }
        }
    }
}
