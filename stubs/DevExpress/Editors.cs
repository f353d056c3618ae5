// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): panels and labels are plain
// WinForms controls; repository items hold their settings as plain values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum NavigatorButtonsTextLocation { None, Center, End, Begin }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label
    {
        private readonly AppearanceObject appearance = new AppearanceObject();

        public LabelControl() { AutoSize = true; }

        /// <summary>A font set here is the label's font once it is shown.</summary>
        public AppearanceObject Appearance { get { return appearance; } }

        /// <summary>
        /// The Appearance font is copied only when the control is first created, so a font set
        /// later is not shown in this stub, unlike DevExpress, which applies appearance changes as
        /// they are made.
        /// </summary>
        protected override void OnCreateControl()
        {
            if (appearance.Font != null)
                Font = appearance.Font;
            base.OnCreateControl();
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Combo, Ellipsis, DropDown, OK, Close }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButtonImageOptions : ImageOptions { }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool is_left,
            EditorButtonImageOptions image_options, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearance_hovered, SerializableAppearanceObject appearance_pressed,
            SerializableAppearanceObject appearance_disabled, string tool_tip, object tag, SuperToolTip super_tip,
            ToolTipAnchor tool_tip_anchor)
            : this(kind)
        {
            // Only kind, caption and tag are kept. Width, enabled, visible, side, image, shortcut,
            // appearances and tool tips are dropped here, while the DevExpress EditorButton keeps
            // each of them as a property.
            Caption = caption;
            Tag = tag;
        }

        public ButtonPredefines Kind { get; private set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton> { }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public string EditMask { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();

        public string Name { get; set; }
        public AppearanceObject Appearance { get { return appearance; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly FormatInfo display_format = new FormatInfo();
        private readonly FormatInfo edit_format = new FormatInfo();
        private readonly Mask.MaskProperties mask = new Mask.MaskProperties();

        public DefaultBoolean AllowNullInput { get; set; }
        public FormatInfo DisplayFormat { get { return display_format; } }
        public FormatInfo EditFormat { get { return edit_format; } }
        public Mask.MaskProperties Mask { get { return mask; } }
        public int MaxLength { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();

        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit { }

    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        public bool PopupSizeable { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool ShowPopupCloseButton { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem { }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemCollection : List<RepositoryItem> { }
}
