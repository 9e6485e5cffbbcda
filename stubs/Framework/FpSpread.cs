// Stand-in for FarPoint Spread (FarPoint.Win.Spread.FpSpread, SheetView): a plain control holding what the
// designer of frmFilter sets (its sheets on the 排序 and 表格设置 pages, which the form removes).
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.Model
{
    public enum ReferenceStyle
    {
        A1, R1C1
    }
}

namespace FarPoint.Win.Spread
{
    public enum ScrollBarPolicy
    {
        AsNeeded, Always, Never
    }

    public enum CellHorizontalAlignment
    {
        General, Left, Center, Right
    }

    public enum CellVerticalAlignment
    {
        General, Top, Center, Bottom
    }

    /// <summary>
    /// Draws nothing and shows no cells, unlike FarPoint's spreadsheet control. It only keeps the
    /// values the designer assigns.
    /// </summary>
    public class FpSpread : Control, ISupportInitialize
    {
        private readonly List<SheetView> sheets = new List<SheetView>();

        public FpSpread()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; }

        public List<SheetView> Sheets
        {
            get { return sheets; }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class SheetView : ISupportInitialize
    {
        private readonly SheetHeader columnHeader = new SheetHeader();
        private readonly SheetHeader rowHeader = new SheetHeader();
        private readonly ColumnCollection columns = new ColumnCollection();

        public string SheetName { get; set; }
        public Model.ReferenceStyle ReferenceStyle { get; set; }
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }

        public SheetHeader ColumnHeader
        {
            get { return columnHeader; }
        }

        public SheetHeader RowHeader
        {
            get { return rowHeader; }
        }

        public ColumnCollection Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Only zeroes the row and column counts, leaving header cells, column settings and the
        /// sheet name as they were, whereas FarPoint's Reset returns the whole sheet to its
        /// defaults.
        /// </summary>
        public void Reset()
        {
            ColumnCount = 0;
            RowCount = 0;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class SheetHeader
    {
        private readonly Dictionary<string, Cell> cells = new Dictionary<string, Cell>();
        private readonly ColumnCollection columns = new ColumnCollection();

        public SheetHeader Cells
        {
            get { return this; }
        }

        public ColumnCollection Columns
        {
            get { return columns; }
        }

        public Cell Get(int row, int column)
        {
            string key = row + "," + column;
            if (!cells.ContainsKey(key))
                cells[key] = new Cell();
            return cells[key];
        }
    }

    public class Cell
    {
        public object Value { get; set; }
    }

    public class ColumnCollection
    {
        private readonly Dictionary<int, Column> columns = new Dictionary<int, Column>();
        private readonly Column defaultColumn = new Column();

        public Column Default
        {
            get { return defaultColumn; }
        }

        public Column Get(int index)
        {
            if (!columns.ContainsKey(index))
                columns[index] = new Column();
            return columns[index];
        }
    }

    public class Column
    {
        public string Label { get; set; }
        public bool Locked { get; set; }
        public bool Resizable { get; set; }
        public float Width { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
    }
}
