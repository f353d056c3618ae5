// Stand-in for the DevExpress WinForms suite (DevExpress.Utils): appearance and option values are
// plain stored values.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum ToolTipIconType { None, Application, Error, Exclamation, Hand, Information, Question, Warning }
    public enum ToolTipAnchor { Default, Object, Cursor }

    public class SuperToolTip { }

    public class KeyShortcut
    {
        public KeyShortcut(System.Windows.Forms.Keys key) { Key = key; }
        public System.Windows.Forms.Keys Key { get; private set; }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
    }

    /// <summary>
    /// Setting Font or a color here leaves the matching Options flag false, unlike DevExpress,
    /// which sets UseFont, UseBackColor or UseBorderColor to true on assignment.
    /// </summary>
    public class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class ImageOptions
    {
        public int ImageIndex { get; set; }
        public int LargeImageIndex { get; set; }
        public int SmallImageIndex { get; set; }
        public Image Image { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public bool EnableTransparency { get; set; }
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage { }
}
