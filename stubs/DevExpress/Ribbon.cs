// Stand-in for the DevExpress WinForms suite (DevExpress.XtraBars.Ribbon): the ribbon is two tool
// strips (application menu, quick-access and page-header items; the pages' groups), the status bar
// a status strip, and the ribbon form a plain Form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : Form
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        /// <summary>
        /// Stored only and never read, so it has no effect on this plain Form, unlike DevExpress,
        /// where it switches the glass effect on the form's frame.
        /// </summary>
        public DefaultBoolean AllowFormGlass { get; set; }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (Ribbon != null)
                Ribbon.Build();
            if (StatusBar != null)
                StatusBar.Build();
        }

        /// <summary>An enabled ribbon item whose shortcut is the key pressed is clicked.</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Ribbon != null)
            {
                foreach (BarItem item in Ribbon.Items)
                {
                    if (item.ItemShortcut != null && item.ItemShortcut.Key == keyData && item.Enabled && item.Visibility != BarItemVisibility.Never)
                    {
                        item.PerformClick();
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public bool ShowCustomizationMenu { get; set; }
    }

    public class RibbonQuickAccessToolbar
    {
        /// <summary>
        /// Stored only: no customize item is ever built, unlike DevExpress, which shows the Quick
        /// Access Toolbar's customize button when this is true.
        /// </summary>
        public bool ShowCustomizeItem { get; set; }
    }

    public class RibbonPageGroup : Component
    {
        private readonly BarItemLinkCollection item_links = new BarItemLinkCollection();

        public BarItemLinkCollection ItemLinks { get { return item_links; } }
        public string Name { get; set; }
        public string Text { get; set; }
        public bool ShowCaptionButton { get; set; }
    }

    public class RibbonPage : Component
    {
        private readonly List<RibbonPageGroup> groups = new List<RibbonPageGroup>();

        public List<RibbonPageGroup> Groups { get { return groups; } }
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class ApplicationMenu : Component, ISupportInitialize
    {
        private readonly BarItemLinkCollection item_links = new BarItemLinkCollection();
        internal ToolStripDropDownButton button;

        public ApplicationMenu(IContainer container) { container.Add(this); }

        public BarItemLinkCollection ItemLinks { get { return item_links; } }
        public RibbonControl Ribbon { get; set; }
        public PopupControlContainer RightPaneControlContainer { get; set; }
        public bool ShowRightPane { get; set; }
        public string Name { get; set; }

        public void HidePopup()
        {
            if (button != null)
                button.HideDropDown();
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The menu's items, then its right pane below them.</summary>
        internal void BuildInto(ToolStripDropDownButton menu_button)
        {
            button = menu_button;
            item_links.AddViews(menu_button.DropDownItems, true);
            if (ShowRightPane && RightPaneControlContainer != null)
            {
                Control pane = RightPaneControlContainer;
                if (pane.Parent != null)
                    pane.Parent.Controls.Remove(pane);
                pane.Visible = true;
                menu_button.DropDownItems.Add(new ToolStripSeparator());
                pane.MinimumSize = new Size(Math.Max(pane.Width, 320), Math.Max(pane.Height, 240));
                ToolStripControlHost host = new ToolStripControlHost(pane) { AutoSize = false, Size = pane.MinimumSize };
                // Mono's finalizer disposes the hosted pane off the UI thread and fails; the form
                // disposes it.
                GC.SuppressFinalize(host);
                menu_button.DropDownItems.Add(host);
            }
        }
    }

    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly List<BarItem> items = new List<BarItem>();
        private readonly List<RibbonPage> pages = new List<RibbonPage>();
        private readonly BarItemLinkCollection page_header_item_links = new BarItemLinkCollection();
        private readonly BarItemLinkCollection quick_toolbar_item_links = new BarItemLinkCollection();
        private readonly RepositoryItemCollection repository_items = new RepositoryItemCollection();
        private readonly RibbonQuickAccessToolbar toolbar = new RibbonQuickAccessToolbar();
        private readonly ImageOptions application_button_image_options = new ImageOptions();
        private readonly BarButtonItem expand_collapse_item = new BarButtonItem();
        private readonly BarEditItem search_edit_item = new BarEditItem();
        private bool built;

        /// <summary>
        /// Never raised in this stub, unlike DevExpress, which raises it before showing the
        /// ribbon's right-click customization menu.
        /// </summary>
        public event EventHandler<RibbonCustomizationMenuEventArgs> ShowCustomizationMenu;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 56;
            expand_collapse_item.Visibility = BarItemVisibility.Never;
            search_edit_item.Visibility = BarItemVisibility.Never;
        }

        public List<BarItem> Items { get { return items; } }
        public List<RibbonPage> Pages { get { return pages; } }
        public BarItemLinkCollection PageHeaderItemLinks { get { return page_header_item_links; } }
        public BarItemLinkCollection QuickToolbarItemLinks { get { return quick_toolbar_item_links; } }
        public RepositoryItemCollection RepositoryItems { get { return repository_items; } }
        public RibbonQuickAccessToolbar Toolbar { get { return toolbar; } }
        public ImageOptions ApplicationButtonImageOptions { get { return application_button_image_options; } }
        public BarButtonItem ExpandCollapseItem { get { return expand_collapse_item; } }
        public BarEditItem SearchEditItem { get { return search_edit_item; } }
        public object ApplicationButtonDropDownControl { get; set; }
        public BarAndDockingController Controller { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public VertAlignment ItemsVertAlign { get; set; }
        public int MaxItemId { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonStatusBar StatusBar { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Builds the strips once, from the links and pages the designer set.</summary>
        internal void Build()
        {
            // Pages, groups or links added after the form's handle is created never appear, unlike
            // the DevExpress ribbon, which shows such changes.
            if (built)
                return;
            built = true;

            ToolStrip page_strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Name = "ribbonPages" };
            foreach (RibbonPage page in pages)
            {
                // Every page is shown at once, as a bold label followed by its groups, with no
                // tabs to switch between pages as in DevExpress.
                page_strip.Items.Add(new ToolStripLabel(page.Text) { Font = new Font(page_strip.Font, FontStyle.Bold) });
                foreach (RibbonPageGroup group in page.Groups)
                {
                    page_strip.Items.Add(new ToolStripSeparator());
                    group.ItemLinks.AddViews(page_strip.Items, false);
                }
            }

            ToolStrip top_strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Name = "ribbonTop" };
            ToolStripDropDownButton menu_button = new ToolStripDropDownButton("File") { Name = "applicationButton" };
            top_strip.Items.Add(menu_button);
            ApplicationMenu menu = ApplicationButtonDropDownControl as ApplicationMenu;
            if (menu != null)
                menu.BuildInto(menu_button);
            top_strip.Items.Add(new ToolStripSeparator());
            quick_toolbar_item_links.AddViews(top_strip.Items, false);
            foreach (BarItemLink link in page_header_item_links)
            {
                ToolStripItem view = link.Item.CreateView(false);
                view.Alignment = ToolStripItemAlignment.Right;
                top_strip.Items.Add(view);
            }

            Controls.Add(page_strip);
            Controls.Add(top_strip);
            Height = top_strip.PreferredSize.Height + page_strip.PreferredSize.Height;
        }
    }

    public class RibbonStatusBar : Control
    {
        private readonly BarItemLinkCollection item_links = new BarItemLinkCollection();
        private bool built;

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            Height = 24;
        }

        public BarItemLinkCollection ItemLinks { get { return item_links; } }
        public RibbonControl Ribbon { get; set; }
        public bool ShowSizeGrip { get; set; }

        internal void Build()
        {
            if (built)
                return;
            built = true;
            StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = ShowSizeGrip, Name = "statusStrip" };
            item_links.AddViews(strip.Items, false);
            Controls.Add(strip);
            Height = Math.Max(24, strip.PreferredSize.Height);
        }
    }
}
