// Stand-in for the DevExpress WinForms suite (DevExpress.XtraGrid): the grid control lays out its
// main view's data as text rows (band captions, column captions, values, and each master row's
// detail tables through the DataSet relations named in the level tree) and shows them in a
// read-only DataGridView; printing reads the same rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum GridRowKind { Band, Header, Data, Detail }

    /// <summary>One laid-out row: its kind, its detail level and its cell texts.</summary>
    public class GridRow
    {
        public GridRow(GridRowKind kind, int level, string[] cells) { Kind = kind; Level = level; Cells = cells; }
        public GridRowKind Kind { get; private set; }
        public int Level { get; private set; }
        public string[] Cells { get; private set; }
    }

    public class GridLevelNode
    {
        private readonly GridLevelNodeCollection nodes = new GridLevelNodeCollection();

        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get { return nodes; } }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        /// <summary>Adds the detail view for a relation, in place of an earlier one of that name.</summary>
        public GridLevelNode Add(string relation_name, BaseView template)
        {
            RemoveAll(node => node.RelationName == relation_name);
            GridLevelNode added = new GridLevelNode { RelationName = relation_name, LevelTemplate = template };
            Add(added);
            return added;
        }

        public GridLevelNode this[string relation_name]
        {
            get { return Find(node => node.RelationName == relation_name); }
        }
    }

    public class EmbeddedNavigator
    {
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public AnchorStyles Anchor { get; set; }
        public Image BackgroundImage { get; set; }
        public ImageLayout BackgroundImageLayout { get; set; }
        public ImeMode ImeMode { get; set; }
        public Size MaximumSize { get; set; }
        public XtraEditors.NavigatorButtonsTextLocation TextLocation { get; set; }
        public string ToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTipTitle { get; set; }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
    }

    public class GridControl : Control, ISupportInitialize
    {
        private readonly List<BaseView> view_collection = new List<BaseView>();
        private readonly GridLevelNode level_tree = new GridLevelNode();
        private readonly RepositoryItemCollection repository_items = new RepositoryItemCollection();
        private readonly EmbeddedNavigator embedded_navigator = new EmbeddedNavigator();
        private readonly DataGridView table;
        private BaseView main_view;
        private object data_source;
        private string data_member;
        private bool refresh_pending;

        public GridControl()
        {
            Dock = DockStyle.Fill;
            // Cells are never editable here, whatever OptionsBehavior.Editable says, unlike the
            // DevExpress grid.
            table = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersVisible = false,
                ColumnHeadersVisible = false,
                BackgroundColor = SystemColors.Window,
                Name = "gridRows"
            };
            table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            table.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
            table.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            table.RowPostPaint += PaintCaption;
            Controls.Add(table);
        }

        public List<BaseView> ViewCollection { get { return view_collection; } }
        public GridLevelNode LevelTree { get { return level_tree; } }
        public RepositoryItemCollection RepositoryItems { get { return repository_items; } }
        public EmbeddedNavigator EmbeddedNavigator { get { return embedded_navigator; } }

        public BaseView MainView
        {
            get { return main_view; }
            set { main_view = value; if (value != null) value.GridControl = this; RefreshRows(); }
        }

        public object DataSource { get { return data_source; } set { data_source = value; RefreshRows(); } }
        public string DataMember { get { return data_member; } set { data_member = value; RefreshRows(); } }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The rows of the main view's data, as the grid shows and prints them.</summary>
        public List<GridRow> BuildRows()
        {
            List<GridRow> rows = new List<GridRow>();
            ColumnView view = main_view as ColumnView;
            if (view != null)
                AddViewRows(rows, view, DataItems(), 0);
            return rows;
        }

        private IEnumerable DataItems()
        {
            DataSet data_set = data_source as DataSet;
            if (data_set != null)
            {
                if (String.IsNullOrEmpty(data_member) || !data_set.Tables.Contains(data_member))
                    return new object[0];
                return data_set.Tables[data_member].Rows;
            }
            DataTable data_table = data_source as DataTable;
            if (data_table != null)
                return data_table.Rows;
            return (data_source as IEnumerable) ?? new object[0];
        }

        private void AddViewRows(List<GridRow> rows, ColumnView view, IEnumerable items, int level)
        {
            List<GridColumn> columns = view.VisibleColumns();
            BandedGridView banded = view as BandedGridView;
            if (banded != null && banded.Bands.Any(band => !String.IsNullOrEmpty(band.Caption)))
            {
                List<string> captions = new List<string>();
                foreach (GridBand band in banded.Bands)
                {
                    List<BandedGridColumn> band_columns = band.Columns.Where(column => column.Visible).ToList();
                    for (int i = 0; i < Math.Max(1, band_columns.Count); i++)
                        captions.Add(i == 0 ? band.Caption ?? "" : "");
                }
                rows.Add(new GridRow(GridRowKind.Band, level, captions.ToArray()));
            }
            if (view.ShowColumnHeaders)
                rows.Add(new GridRow(GridRowKind.Header, level, columns.Select(column => column.GetCaption()).ToArray()));

            foreach (object item in items)
            {
                rows.Add(new GridRow(GridRowKind.Data, level, columns.Select(column => view.GetDisplayText(column, item)).ToArray()));

                DataRow data_row = item as DataRow;
                if (data_row == null)
                    continue;
                // All of a master row's details are laid out, as if every row were expanded;
                // DevExpress shows them collapsed until the row is expanded.
                foreach (DataRelation relation in data_row.Table.ChildRelations)
                {
                    GridLevelNode node = level_tree.Nodes[relation.RelationName];
                    ColumnView detail_view = node == null ? null : node.LevelTemplate as ColumnView;
                    DataRow[] child_rows = data_row.GetChildRows(relation);
                    if (detail_view == null || child_rows.Length == 0)
                        continue;
                    rows.Add(new GridRow(GridRowKind.Detail, level + 1, new[] { relation.RelationName }));
                    AddViewRows(rows, detail_view, child_rows, level + 1);
                }
            }
        }

        /// <summary>Shows the rows again once the current batch of changes is done.</summary>
        internal void RefreshRows()
        {
            if (IsHandleCreated && Visible && !refresh_pending)
            {
                refresh_pending = true;
                BeginInvoke(new Action(ShowRows));
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            RefreshRows();
        }

        private void ShowRows()
        {
            refresh_pending = false;
            List<GridRow> rows;
            try
            {
                rows = BuildRows();
            }
            catch (Exception)
            {
                // The data and views are part-way through a change; the next change shows them.
                return;
            }
            table.SuspendLayout();
            table.Rows.Clear();
            table.ColumnCount = Math.Max(1, rows.Count == 0 ? 0 : rows.Max(row => row.Cells.Length));
            Font bold = new Font(table.Font, FontStyle.Bold);
            List<DataGridViewRow> view_rows = new List<DataGridViewRow>();
            foreach (GridRow row in rows)
            {
                DataGridViewRow view_row = new DataGridViewRow();
                bool caption = row.Kind != GridRowKind.Data && row.Kind != GridRowKind.Header && row.Cells.Count(cell => !String.IsNullOrEmpty(cell)) == 1;
                // A lone band or detail caption is drawn across the row, not in its first cell.
                view_row.CreateCells(table, caption ? new object[0] : row.Cells);
                view_row.Tag = caption ? row.Cells.First(cell => !String.IsNullOrEmpty(cell)) : null;
                view_row.Cells[0].Style.Padding = new Padding(row.Level * 16, 0, 0, 0);
                if (row.Kind != GridRowKind.Data)
                {
                    view_row.DefaultCellStyle.Font = bold;
                    view_row.DefaultCellStyle.BackColor = row.Kind == GridRowKind.Detail ? SystemColors.ControlLight : SystemColors.Control;
                }
                view_rows.Add(view_row);
            }
            table.Rows.AddRange(view_rows.ToArray());
            table.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            table.ResumeLayout();
        }

        private void PaintCaption(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            string caption = table.Rows[e.RowIndex].Tag as string;
            if (caption == null)
                return;
            Padding padding = table.Rows[e.RowIndex].Cells[0].Style.Padding;
            Rectangle bounds = new Rectangle(e.RowBounds.X + padding.Left + 2, e.RowBounds.Y, table.ClientSize.Width, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, caption, table.Rows[e.RowIndex].DefaultCellStyle.Font ?? table.Font, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool FixedWidth { get; set; }
        public bool AllowEdit { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class GridColumn : Component
    {
        private readonly OptionsColumn options_column = new OptionsColumn();
        private readonly AppearanceObject appearance_cell = new AppearanceObject();

        public GridColumn() { Visible = true; }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public string Name { get; set; }
        public int Width { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public OptionsColumn OptionsColumn { get { return options_column; } }
        public AppearanceObject AppearanceCell { get { return appearance_cell; } }

        /// <summary>The caption, or the field name split into words when there is none.</summary>
        public string GetCaption()
        {
            if (!String.IsNullOrEmpty(Caption))
                return Caption;
            return System.Text.RegularExpressions.Regex.Replace(FieldName ?? "", "([a-z])([A-Z])", "$1 $2");
        }

        /// <summary>
        /// Options, appearance and button mode are left out, unlike DevExpress view assignment,
        /// which copies all column settings.
        /// </summary>
        internal GridColumn Clone()
        {
            GridColumn copy = (GridColumn)Activator.CreateInstance(GetType());
            copy.FieldName = FieldName;
            copy.Caption = Caption;
            copy.Visible = Visible;
            copy.VisibleIndex = VisibleIndex;
            copy.Name = Name;
            copy.Width = Width;
            copy.ColumnEdit = ColumnEdit;
            return copy;
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn this[string field_name]
        {
            get { return Find(column => column.FieldName == field_name); }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string display_text)
        {
            Column = column;
            Value = value;
            DisplayText = display_text;
        }

        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class DragObjectDropInfo
    {
        public int Index { get; set; }
        public bool Valid { get; set; }
    }

    public class DragObjectOverEventArgs : EventArgs
    {
        public DragObjectOverEventArgs(object drag_object, DragObjectDropInfo drop_info) { DragObject = drag_object; DropInfo = drop_info; }
        public object DragObject { get; private set; }
        public DragObjectDropInfo DropInfo { get; private set; }
    }

    public delegate void DragObjectOverEventHandler(object sender, DragObjectOverEventArgs e);

    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Does nothing here; in DevExpress it copies the other view's settings.
        /// </summary>
        public virtual void Assign(BaseView view, bool copy_events) { }
    }

    public class ColumnView : BaseView
    {
        private readonly GridColumnCollection columns = new GridColumnCollection();

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        public GridColumnCollection Columns { get { return columns; } }

        internal virtual bool ShowColumnHeaders { get { return true; } }

        internal virtual List<GridColumn> VisibleColumns()
        {
            return columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex).ToList();
        }

        /// <summary>The value's text, as CustomColumnDisplayText leaves it.</summary>
        public string GetDisplayText(GridColumn column, object item)
        {
            object value = null;
            DataRow data_row = item as DataRow;
            if (data_row != null)
            {
                if (data_row.Table.Columns.Contains(column.FieldName))
                    value = data_row[column.FieldName];
            }
            else if (item != null)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(item)[column.FieldName];
                if (property != null)
                    value = property.GetValue(item);
            }
            // Only ToString is used; DisplayFormat and ColumnEdit are not applied, unlike
            // DevExpress, which formats the value first.
            CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(column, value, value == null ? "" : value.ToString());
            if (CustomColumnDisplayText != null)
                CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DetailExpandButtonMode { Default, AlwaysEnabled, CheckDefaultDetail, CheckAllDetails }

    public class GridOptionsView
    {
        public GridOptionsView() { ShowColumnHeaders = true; ShowGroupPanel = true; }
        /// <summary>
        /// Stored only: no group panel or row indicator is drawn here, whichever is set, unlike
        /// DevExpress.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ColumnAutoWidth { get; set; }
    }

    public class GridOptionsBehavior { public bool Editable { get; set; } }
    public class GridOptionsCustomization { public bool ShowBandsInCustomizationForm { get; set; } }
    public class GridOptionsDetail { public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; } }
    public class GridOptionsFilter { public bool UseNewCustomFilterDialog { get; set; } }
    public class GridOptionsPrint { public bool ExpandAllDetails { get; set; } public bool PrintDetails { get; set; } }
    public class GridOptionsSelection { public bool EnableAppearanceFocusedRow { get; set; } public bool UseIndicatorForSelection { get; set; } }

    public class GridViewAppearances
    {
        private readonly AppearanceObject band_panel = new AppearanceObject();
        private readonly AppearanceObject header_panel = new AppearanceObject();

        public AppearanceObject BandPanel { get { return band_panel; } }
        public AppearanceObject HeaderPanel { get { return header_panel; } }
    }

    public class GridView : ColumnView
    {
        private readonly GridOptionsView options_view = new GridOptionsView();
        private readonly GridOptionsBehavior options_behavior = new GridOptionsBehavior();
        private readonly GridOptionsCustomization options_customization = new GridOptionsCustomization();
        private readonly GridOptionsDetail options_detail = new GridOptionsDetail();
        private readonly GridOptionsFilter options_filter = new GridOptionsFilter();
        private readonly GridOptionsPrint options_print = new GridOptionsPrint();
        private readonly GridOptionsSelection options_selection = new GridOptionsSelection();
        private readonly GridViewAppearances appearance = new GridViewAppearances();
        private readonly GridViewAppearances appearance_print = new GridViewAppearances();

        public event DragObjectOverEventHandler DragObjectOver;

        public GridView() { }
        public GridView(GridControl grid) { GridControl = grid; }

        public GridOptionsView OptionsView { get { return options_view; } }
        public GridOptionsBehavior OptionsBehavior { get { return options_behavior; } }
        public GridOptionsCustomization OptionsCustomization { get { return options_customization; } }
        public GridOptionsDetail OptionsDetail { get { return options_detail; } }
        public GridOptionsFilter OptionsFilter { get { return options_filter; } }
        public GridOptionsPrint OptionsPrint { get { return options_print; } }
        public GridOptionsSelection OptionsSelection { get { return options_selection; } }
        public GridViewAppearances Appearance { get { return appearance; } }
        public GridViewAppearances AppearancePrint { get { return appearance_print; } }
        public int LevelIndent { get; set; }
        public string GroupPanelText { get; set; }

        internal override bool ShowColumnHeaders { get { return options_view.ShowColumnHeaders; } }

        /// <summary>Column widths follow their contents on screen already.</summary>
        public void BestFitColumns() { }

        /// <summary>Takes the other view's columns and header setting as copies.</summary>
        public override void Assign(BaseView view, bool copy_events)
        {
            GridView source = view as GridView;
            if (source == null)
                return;
            // Of the view options only ShowColumnHeaders is copied; DevExpress copies the others
            // too.
            options_view.ShowColumnHeaders = source.options_view.ShowColumnHeaders;
            Columns.Clear();
            foreach (GridColumn column in source.Columns)
                Columns.Add(column.Clone());
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn { }

    public class GridBand : Component
    {
        private readonly List<BandedGridColumn> columns = new List<BandedGridColumn>();
        private readonly AppearanceObject appearance_header = new AppearanceObject();

        public string Caption { get; set; }
        public string Name { get; set; }
        public int RowCount { get; set; }
        public int MinWidth { get; set; }
        public int VisibleIndex { get; set; }
        public List<BandedGridColumn> Columns { get { return columns; } }
        public AppearanceObject AppearanceHeader { get { return appearance_header; } }
    }

    public class GridBandCollection : List<GridBand>
    {
        public GridBand Add()
        {
            GridBand band = new GridBand();
            Add(band);
            return band;
        }

        public GridBand AddBand(string caption)
        {
            GridBand band = Add();
            band.Caption = caption;
            return band;
        }
    }

    /// <summary>Shows the columns that stand in its bands, band by band.</summary>
    public class BandedGridView : GridView
    {
        private readonly GridBandCollection bands = new GridBandCollection();

        public BandedGridView() { }
        public BandedGridView(GridControl grid) : base(grid) { }

        public GridBandCollection Bands { get { return bands; } }

        internal override List<GridColumn> VisibleColumns()
        {
            // Bands and columns keep their list order and VisibleIndex is ignored, unlike
            // DevExpress, which orders them by it.
            return bands.SelectMany(band => band.Columns).Where(column => column.Visible).Cast<GridColumn>().ToList();
        }

        public override void Assign(BaseView view, bool copy_events)
        {
            base.Assign(view, copy_events);
            BandedGridView source = view as BandedGridView;
            if (source == null)
                return;
            bands.Clear();
            foreach (GridBand band in source.bands)
            {
                GridBand copy = bands.AddBand(band.Caption);
                foreach (BandedGridColumn column in band.Columns)
                {
                    int index = source.Columns.IndexOf(column);
                    copy.Columns.Add((BandedGridColumn)(index >= 0 ? Columns[index] : column.Clone()));
                }
            }
        }
    }
}
