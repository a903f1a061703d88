// Stand-in for DevExpress's GridView, which no registry here serves: it filters, sorts, formats and
// exports the rows of its GridControl's DataSource, and shows them in the control's DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// DevExpress also has ShowAlways, which this stub leaves out. Here Default shows the filter
    /// panel only while a filter string is set, and Never hides it.
    /// </summary>
    public enum ShowFilterPanelMode { Default, Never }

    public abstract class BaseView
    {
        internal abstract void RefreshData();
    }

    public class ViewFilter
    {
        private readonly Grid.GridView view;

        internal ViewFilter(Grid.GridView view)
        {
            this.view = view;
        }

        public void Clear() => view.ActiveFilterString = "";
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// DevExpress also has None and RowFocus, which this stub leaves out. Here RowFullFocus, or
    /// turning off EnableAppearanceFocusedCell, selects whole rows.
    /// </summary>
    public enum DrawFocusRectStyle { CellFocus, RowFullFocus }

    public class GridOptionsView
    {
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridGroupSummaryItem
    {
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
    }

    // The summaries are kept for group rows; this stand-in's grid does not group.
    public class GridGroupSummaryItemCollection : Collection<GridGroupSummaryItem>
    {
        public GridGroupSummaryItem Add(SummaryItemType summaryType, string fieldName)
        {
            var item = new GridGroupSummaryItem { SummaryType = summaryType, FieldName = fieldName };
            Add(item);
            return item;
        }
    }

    public class GridView : BaseView, ISupportInitialize
    {
        private GridControl gridControl;
        private List<object> rows = new List<object>();
        private Predicate<object> filter;
        private string activeFilterString = "";
        private int focusedRowHandle = -1;
        private bool initializing;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            ActiveFilter = new ViewFilter(this);
        }

        public string Name { get; set; }
        public GridColumnCollection Columns { get; }
        public ViewFilter ActiveFilter { get; }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                gridControl = value;
                var grid = value.Grid;
                grid.CurrentCellChanged += (s, e) => focusedRowHandle = grid.CurrentCell?.RowIndex ?? -1;
                grid.CellEndEdit += (s, e) => Columns[e.ColumnIndex].SetValue(rows[e.RowIndex], grid[e.ColumnIndex, e.RowIndex].Value);
                grid.ColumnWidthChanged += (s, e) =>
                {
                    var column = Columns[e.Column.Index];
                    if (column.MaxWidth > 0 && e.Column.Width > column.MaxWidth)
                        e.Column.Width = column.MaxWidth;
                };
            }
        }

        public string ActiveFilterString
        {
            get { return activeFilterString; }
            set
            {
                filter = CriteriaParser.Parse(value);
                activeFilterString = value ?? "";
                RefreshData();
            }
        }

        public int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set
            {
                if (value < 0 || value >= rows.Count)
                    return;
                var grid = gridControl.Grid;
                grid.CurrentCell = grid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                focusedRowHandle = value;
            }
        }

        public int TopRowIndex
        {
            get { return gridControl.Grid.FirstDisplayedScrollingRowIndex; }
            set
            {
                if (value >= 0 && value < rows.Count)
                    gridControl.Grid.FirstDisplayedScrollingRowIndex = value;
            }
        }

        public object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;

        public void ExportToCsv(string filePath)
        {
            var columns = Columns.Where(c => c.Visible).ToList();
            var lines = new List<string> { string.Join(",", columns.Select(c => CsvField(c.Caption))) };
            lines.AddRange(rows.Select(row => string.Join(",", columns.Select(c => CsvField(c.GetDisplayText(row))))));
            File.WriteAllLines(filePath, lines);
        }

        private static string CsvField(string text) =>
            text != null && text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;

        internal void AppendRow()
        {
            var list = (IList)gridControl.DataSource;
            list.Add(Activator.CreateInstance(ListBindingHelper.GetListItemType(list)));
            RefreshData();
        }

        internal void RemoveFocusedRow()
        {
            ((IList)gridControl.DataSource).Remove(GetRow(focusedRowHandle));
            RefreshData();
        }

        // Rebuilds the shown rows from the data source: filtered, then sorted by the sorted columns.
        internal override void RefreshData()
        {
            if (gridControl == null || initializing)
                return;
            var shown = (gridControl.DataSource as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();
            if (filter != null)
                shown = shown.Where(row => filter(row));
            // Sort priority follows the columns' order in Columns, so the first sorted column
            // leads and the stable OrderBy keeps the others as tie-breakers; DevExpress goes by
            // each column's SortIndex instead.
            foreach (var column in Columns.Where(c => c.SortOrder == ColumnSortOrder.Ascending).Reverse())
                shown = shown.OrderBy(column.GetValue, Comparer<object>.Create(Comparer.Default.Compare));
            var previous = focusedRowHandle;
            rows = shown.ToList();

            var grid = gridControl.Grid;
            grid.Rows.Clear();
            grid.Columns.Clear();
            grid.SelectionMode = FocusRectStyle == DrawFocusRectStyle.RowFullFocus || !OptionsSelection.EnableAppearanceFocusedCell ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
            // Fixed WhiteSmoke and AliceBlue stand in for the EvenRow and OddRow appearances
            // DevExpress takes its colors from. The alternating style covers grid rows 1, 3, 5 and
            // onward.
            grid.RowsDefaultCellStyle.BackColor = OptionsView.EnableAppearanceEvenRow ? Color.WhiteSmoke : Color.Empty;
            grid.AlternatingRowsDefaultCellStyle.BackColor = OptionsView.EnableAppearanceOddRow ? Color.AliceBlue : grid.DefaultCellStyle.BackColor;
            foreach (var column in Columns)
            {
                var gridColumn = grid.Columns[grid.Columns.Add(column.FieldName, column.Caption)];
                gridColumn.Width = column.Width;
                gridColumn.Visible = column.Visible;
                gridColumn.ReadOnly = !column.OptionsColumn.AllowEdit;
                gridColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                gridColumn.DefaultCellStyle.Alignment = column.AppearanceCell.TextOptions.HAlignment == Utils.HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            }
            foreach (var row in rows)
                grid.Rows.Add(Columns.Select(c => (object)c.GetDisplayText(row)).ToArray());
            gridControl.FilterPanel.Text = "Filter: " + activeFilterString;
            gridControl.FilterPanel.Visible = OptionsView.ShowFilterPanelMode != ShowFilterPanelMode.Never && activeFilterString != "";

            focusedRowHandle = -1;
            FocusedRowHandle = Math.Max(0, Math.Min(previous, rows.Count - 1));
        }

        void ISupportInitialize.BeginInit() => initializing = true;

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            RefreshData();
        }
    }
}
