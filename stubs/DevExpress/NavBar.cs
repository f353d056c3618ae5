// Stand-in for the DevExpress WinForms suite (DevExpress.XtraNavBar): the navigation bar shows its
// groups' items as links that raise LinkClicked and follow the item's Caption and Enabled.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarItem : Component
    {
        private readonly List<LinkLabel> views = new List<LinkLabel>();
        private readonly ImageOptions image_options = new ImageOptions();
        private string caption = "";
        private bool enabled = true;

        public event NavBarLinkEventHandler LinkClicked;

        public string Caption { get { return caption; } set { caption = value ?? ""; Sync(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }
        public string Name { get; set; }
        public ImageOptions ImageOptions { get { return image_options; } }

        /// <summary>Raises LinkClicked when the item is enabled, as a click on its link does.</summary>
        public void PerformClick()
        {
            if (enabled && LinkClicked != null)
                LinkClicked(this, new NavBarLinkEventArgs(new NavBarItemLink(this)));
        }

        internal LinkLabel CreateView()
        {
            LinkLabel view = new LinkLabel { AutoSize = true, Margin = new Padding(12, 6, 6, 6) };
            view.LinkClicked += (sender, e) => PerformClick();
            views.Add(view);
            Sync();
            return view;
        }

        private void Sync()
        {
            foreach (LinkLabel view in views)
            {
                view.Text = caption;
                view.Enabled = enabled;
            }
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
    }

    public class NavBarGroup : Component
    {
        private readonly List<NavBarItemLink> item_links = new List<NavBarItemLink>();

        public List<NavBarItemLink> ItemLinks { get { return item_links; } }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Expanded { get; set; }
        public NavBarGroupStyle GroupStyle { get; set; }
    }

    public class NavPaneOptions
    {
        public int ExpandedWidth { get; set; }
    }

    /// <summary>Each group shows as its caption above a column of item links.</summary>
    public class NavBarControl : FlowLayoutPanel, ISupportInitialize
    {
        private readonly List<NavBarGroup> groups = new List<NavBarGroup>();
        private readonly List<NavBarItem> items = new List<NavBarItem>();
        private readonly NavPaneOptions options_nav_pane = new NavPaneOptions();

        public NavBarControl()
        {
            Dock = DockStyle.Left;
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            BackColor = SystemColors.ControlLight;
        }

        public List<NavBarGroup> Groups { get { return groups; } }
        public List<NavBarItem> Items { get { return items; } }
        public NavPaneOptions OptionsNavPane { get { return options_nav_pane; } }
        public NavBarGroup ActiveGroup { get; set; }
        public object ContentButtonHint { get; set; }
        public object LargeImages { get; set; }
        public object SmallImages { get; set; }
        public object View { get; set; }

        public void BeginInit() { }

        public void EndInit()
        {
            Controls.Clear();
            foreach (NavBarGroup group in groups)
            {
                Controls.Add(new Label { Text = group.Caption, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(6, 10, 6, 4) });
                // Links show whatever the group's Expanded, its GroupStyle and the control's View
                // hold, unlike DevExpress, which draws in the View's style and can hide a
                // collapsed group's links.
                foreach (NavBarItemLink link in group.ItemLinks)
                    Controls.Add(link.Item.CreateView());
            }
        }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class AdvExplorerBarViewInfoRegistrator { }
}
