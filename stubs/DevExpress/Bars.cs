// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars): each bar item shows as WinForms
// tool strip items that raise ItemClick and follow its Caption, Enabled and Visibility.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemLinkAlignment { Default, Left, Right }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();
        private readonly ImageOptions image_options = new ImageOptions();
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;

        public event ItemClickEventHandler ItemClick;

        public string Caption { get { return caption; } set { caption = value ?? ""; Sync(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Sync(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public string SearchTags { get; set; }
        public int GroupIndex { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public ImageOptions ImageOptions { get { return image_options; } }

        /// <summary>Raises ItemClick when the item is enabled, as a click on it does.</summary>
        public void PerformClick()
        {
            if (enabled && ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this));
        }

        /// <summary>Makes a tool strip item showing this bar item: a menu item in menus.</summary>
        internal ToolStripItem CreateView(bool in_menu)
        {
            ToolStripItem view = NewView(in_menu);
            view.Click += (sender, e) => PerformClick();
            views.Add(view);
            SyncView(view);
            return view;
        }

        protected virtual ToolStripItem NewView(bool in_menu)
        {
            if (in_menu)
                return new ToolStripMenuItem();
            return new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.Text };
        }

        protected void Sync()
        {
            foreach (ToolStripItem view in views)
                SyncView(view);
        }

        protected virtual void SyncView(ToolStripItem view)
        {
            view.Text = caption;
            view.Enabled = enabled;
            // Only Never hides a view here, so OnlyInCustomizing items also show at run time,
            // unlike DevExpress, where they appear only while the bars are being customized.
            view.Visible = visibility != BarItemVisibility.Never;
            if (Alignment == BarItemLinkAlignment.Right)
                view.Alignment = ToolStripItemAlignment.Right;
            ToolStripMenuItem menu_item = view as ToolStripMenuItem;
            if (menu_item != null && ItemShortcut != null)
                menu_item.ShortcutKeyDisplayString = ShortcutText(ItemShortcut.Key);
        }
        /// <summary>
        /// Only Ctrl and Alt prefixes are written, so a Shift in the shortcut is dropped from the
        /// menu text, unlike DevExpress, which shows Shift+ as well.
        /// </summary>
        private static string ShortcutText(Keys key)
        {
            string text = (key & Keys.KeyCode).ToString();
            if ((key & Keys.Alt) != 0)
                text = "Alt+" + text;
            if ((key & Keys.Control) != 0)
                text = "Ctrl+" + text;
            return text;
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarStaticItem : BarItem
    {
        protected override ToolStripItem NewView(bool in_menu)
        {
            return new ToolStripStatusLabel();
        }
    }

    /// <summary>An editor item; with a progress bar editor it shows EditValue as the progress.</summary>
    public class BarEditItem : BarItem
    {
        private object edit_value;

        public RepositoryItem Edit { get; set; }
        public object EditValue { get { return edit_value; } set { edit_value = value; Sync(); } }

        protected override ToolStripItem NewView(bool in_menu)
        {
            if (Edit is RepositoryItemProgressBar)
                return new ToolStripProgressBar();
            return new ToolStripLabel();
        }

        protected override void SyncView(ToolStripItem view)
        {
            base.SyncView(view);
            ToolStripProgressBar bar = view as ToolStripProgressBar;
            if (bar != null)
            {
                view.Text = "";
                int value;
                if (edit_value != null && int.TryParse(edit_value.ToString(), out value))
                    bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            }
            else if (edit_value != null)
                view.Text = edit_value.ToString();
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public class MenuAppearance
    {
        private readonly AppearanceObject menu_caption = new AppearanceObject();
        public AppearanceObject MenuCaption { get { return menu_caption; } }
    }

    /// <summary>A sub-menu: its links show as the drop-down items of its menu item.</summary>
    public class BarSubItem : BarItem
    {
        private readonly List<LinkPersistInfo> links = new List<LinkPersistInfo>();
        private readonly MenuAppearance menu_appearance = new MenuAppearance();
        private string menu_caption;

        public List<LinkPersistInfo> LinksPersistInfo { get { return links; } }
        public string MenuCaption { get { return menu_caption; } set { menu_caption = value; Sync(); } }
        public bool ShowMenuCaption { get; set; }
        public MenuAppearance MenuAppearance { get { return menu_appearance; } }

        protected override ToolStripItem NewView(bool in_menu)
        {
            ToolStripDropDownItem view = in_menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            view.DropDownItems.Add(new ToolStripLabel());
            // The drop-down is built from the links once, when the view is made, so links added
            // later never reach it here, unlike DevExpress, whose sub-menu shows its current links
            // each time it opens.
            foreach (LinkPersistInfo link in links)
                view.DropDownItems.Add(link.Item.CreateView(true));
            return view;
        }

        /// <summary>The first drop-down item is the menu caption, shown when there is one.</summary>
        protected override void SyncView(ToolStripItem view)
        {
            base.SyncView(view);
            ToolStripItem caption_label = ((ToolStripDropDownItem)view).DropDownItems[0];
            caption_label.Text = MenuCaption;
            caption_label.Font = menu_appearance.MenuCaption.Font ?? caption_label.Font;
            caption_label.Visible = ShowMenuCaption && !String.IsNullOrEmpty(MenuCaption);
        }
    }

    public class BarItemLink
    {
        public BarItemLink(BarItem item, bool begin_group) { Item = item; BeginGroup = begin_group; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class BarItemLinkCollection : List<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { return Add(item, false); }

        public BarItemLink Add(BarItem item, bool begin_group)
        {
            BarItemLink link = new BarItemLink(item, begin_group);
            base.Add(link);
            return link;
        }

        /// <summary>
        /// The key tip arguments are ignored here, while DevExpress applies them as the new link's
        /// key tips.
        /// </summary>
        public BarItemLink Add(BarItem item, bool begin_group, string key_tip, string drop_down_key_tip, bool assign_key_tip)
        {
            return Add(item, begin_group);
        }

        /// <summary>Adds a view of each linked item to the strip, with separators between groups.</summary>
        internal void AddViews(ToolStripItemCollection strip, bool in_menu)
        {
            foreach (BarItemLink link in this)
            {
                if (link.BeginGroup && strip.Count > 0)
                    strip.Add(new ToolStripSeparator());
                strip.Add(link.Item.CreateView(in_menu));
            }
        }
    }

    public class LookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }

    public class BarPropertiesBar
    {
        public bool AllowLinkLighting { get; set; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        private readonly LookAndFeel look_and_feel = new LookAndFeel();
        private readonly BarPropertiesBar properties_bar = new BarPropertiesBar();

        public BarAndDockingController(IContainer container) { container.Add(this); }

        public LookAndFeel LookAndFeel { get { return look_and_feel; } }
        public BarPropertiesBar PropertiesBar { get { return properties_bar; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        private readonly BarItemLinkCollection item_links = new BarItemLinkCollection();

        public PopupMenu(IContainer container) { container.Add(this); }

        public BarItemLinkCollection ItemLinks { get { return item_links; } }
        public Ribbon.RibbonControl Ribbon { get; set; }
        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel shown inside a popup, such as the application menu's right pane.</summary>
    public class PopupControlContainer : Panel, ISupportInitialize
    {
        public PopupControlContainer(IContainer container) { container.Add(this); Visible = false; }

        public Ribbon.RibbonControl Ribbon { get; set; }
        public new XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
