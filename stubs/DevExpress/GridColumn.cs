// Stand-in for DevExpress's grid columns and their options, which no registry here serves: a column
// reads its field from a row by name and formats it as its DisplayFormat says.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Utils
{
    /// <summary>
    /// DevExpress's FormatType also has Numeric and Custom, which this stub leaves out.
    /// </summary>
    public enum FormatType { None, DateTime }

    /// <summary>
    /// DevExpress's HorzAlignment also has Near and Center, which this stub leaves out.
    /// </summary>
    public enum HorzAlignment { Default, Far }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        public TextOptions TextOptions { get; } = new TextOptions();
    }
}

namespace DevExpress.Data
{
    /// <summary>
    /// DevExpress's SummaryItemType also has Sum, Min, Max, Average, Custom and None, but this stub
    /// has only Count.
    /// </summary>
    public enum SummaryItemType { Count }

    /// <summary>
    /// DevExpress's ColumnSortOrder also has Descending, which this stub leaves out.
    /// </summary>
    public enum ColumnSortOrder { None, Ascending }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn
    {
        private readonly GridView view;
        private ColumnSortOrder sortOrder;

        internal GridColumn(GridView view, string fieldName)
        {
            this.view = view;
            FieldName = fieldName;
        }

        public string FieldName { get; }
        public string Caption { get; set; }
        public int Width { get; set; } = 75;
        public int MaxWidth { get; set; }
        public bool Visible { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                view.RefreshData();
            }
        }

        internal object GetValue(object row) => TypeDescriptor.GetProperties(row)[FieldName]?.GetValue(row);

        internal void SetValue(object row, object value)
        {
            var property = TypeDescriptor.GetProperties(row)[FieldName];
            property.SetValue(row, property.Converter.ConvertFrom(value));
        }

        // The text a cell shows: a formattable value in the column's format, anything else as it is.
        internal string GetDisplayText(object row)
        {
            var value = GetValue(row);
            return value is IFormattable formattable && DisplayFormat.FormatType != FormatType.None
                ? formattable.ToString(DisplayFormat.FormatString, null)
                : Convert.ToString(value);
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public GridColumn AddField(string fieldName)
        {
            var column = new GridColumn(view, fieldName);
            Add(column);
            return column;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            view.RefreshData();
        }
    }
}
