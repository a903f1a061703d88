// Stand-in for DevExpress's GridControl, which no registry here serves: a DataGridView draws the
// rows of its main view, with a filter panel and a navigator bar below it.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;
        private bool useEmbeddedNavigator;
        internal readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false, RowHeadersVisible = false };
        internal readonly Label FilterPanel = new Label { Dock = DockStyle.Bottom, Visible = false };

        public GridControl()
        {
            EmbeddedNavigator = new ControlNavigator(this);
            Controls.Add(Grid);
            Controls.Add(FilterPanel);
            Controls.Add(EmbeddedNavigator.Bar);
        }

        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        /// <summary>
        /// Here this is always MainView, whereas in DevExpress it is whichever view holds focus,
        /// which can be a detail view.
        /// </summary>
        public BaseView FocusedView => MainView;
        public ControlNavigator EmbeddedNavigator { get; }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                MainView?.RefreshData();
            }
        }

        public bool UseEmbeddedNavigator
        {
            get { return useEmbeddedNavigator; }
            set
            {
                useEmbeddedNavigator = value;
                EmbeddedNavigator.Bar.Visible = value;
            }
        }

        void ISupportInitialize.BeginInit() => SuspendLayout();

        void ISupportInitialize.EndInit() => ResumeLayout();
    }
}

namespace DevExpress.XtraEditors
{
    public class ControlNavigator
    {
        internal readonly ToolStrip Bar = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden, Visible = false };

        internal ControlNavigator(XtraGrid.GridControl owner)
        {
            GridView View() => (GridView)owner.MainView;
            // Only five buttons exist here. DevExpress's navigator also has First, Prev, Next,
            // Last and page buttons.
            Buttons = new NavigatorButtons(Bar)
            {
                Append = new NavigatorButton(Bar, "Append", () => View().AppendRow()),
                Remove = new NavigatorButton(Bar, "Remove", () => View().RemoveFocusedRow()),
                Edit = new NavigatorButton(Bar, "Edit", () => owner.Grid.BeginEdit(true)),
                EndEdit = new NavigatorButton(Bar, "End Edit", () => owner.Grid.EndEdit()),
                CancelEdit = new NavigatorButton(Bar, "Cancel Edit", () => owner.Grid.CancelEdit())
            };
        }

        public NavigatorButtons Buttons { get; }
    }

    public class NavigatorButtons
    {
        private readonly ToolStrip bar;

        internal NavigatorButtons(ToolStrip bar)
        {
            this.bar = bar;
        }

        public NavigatorButton Append { get; internal set; }
        public NavigatorButton Remove { get; internal set; }
        public NavigatorButton Edit { get; internal set; }
        public NavigatorButton EndEdit { get; internal set; }
        public NavigatorButton CancelEdit { get; internal set; }

        public void BeginUpdate() => bar.SuspendLayout();

        public void EndUpdate() => bar.ResumeLayout();
    }

    public class NavigatorButton
    {
        private readonly ToolStripButton item;

        internal NavigatorButton(ToolStrip bar, string text, System.Action click)
        {
            item = new ToolStripButton(text, null, (s, e) => click());
            bar.Items.Add(item);
        }

        // Available is the button's own setting; ToolStripItem.Visible also reads false while the bar is hidden.
        public bool Visible
        {
            get { return item.Available; }
            set { item.Available = value; }
        }
    }
}
