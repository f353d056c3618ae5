using System;
using System.Drawing;
using System.Windows.Forms;

namespace Config.Presenter
{
    /// <summary>
    /// One recent file in the application menu's right pane: its accelerator caption, then the file
    /// name in Text. The MRUFile command runs it with its Tag, the file's path.
    /// </summary>
    public class AppMenuFileLabel : Label
    {
        private string caption = "";

        public AppMenuFileLabel()
        {
            Cursor = Cursors.Hand;
            Padding = new Padding(4);
        }

        /// <summary>The accelerator, such as "&amp;1", shown before the file name.</summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; Invalidate(); }
        }

        /// <summary>The label's height follows its text.</summary>
        public bool AutoHeight
        {
            get { return AutoSize; }
            set { if (value) Height = PreferredHeight + Padding.Vertical; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, caption + "  " + Text, Font, ClientRectangle, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            BackColor = SystemColors.Highlight;
            ForeColor = SystemColors.HighlightText;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
            base.OnMouseLeave(e);
        }
    }
}
