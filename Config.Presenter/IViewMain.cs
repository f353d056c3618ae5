/*
 * Defines what a main window must provide so that presentation logic can reach its controls
 * directly: DevExpress ribbon, bar, navigation bar and grid items, plus the window caption, size,
 * child controls and a way to close it. Members return the controls themselves rather than raising
 * events, so implementers and callers both depend on these DevExpress and Windows Forms types.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraEditors;

namespace Config.Presenter
{
    public interface IViewMain
    {
          BarButtonItem GettsbNew { get; }
          BarButtonItem GettsbOpen { get; }
          BarButtonItem GettsbSave { get; }
          /// <summary>
          /// The save-as entry is a sub-menu item, while its three variants are separate buttons.
          /// </summary>
          BarSubItem GettmiSaveAs { get; }
          BarButtonItem GettmiSaveAsGas { get; }
          BarButtonItem GettmiSaveAsPdf { get; }
          BarButtonItem GettmiSaveAsXls { get; }
          BarButtonItem GettmiExit { get; }
          BarButtonItem GettmiAbout { get; }
          string Text { get; set; }
          PanelControl MrufPanel { get; }
          ImageList SmallImages { get; }
          ApplicationMenu ApplicationMenu { get; }
          RibbonQuickAccessToolbar QuickAccessToolbar { get; }
          RibbonControl RibbonControl { get; }
          GridControl Grid { get; }
          BarButtonItem GetbbiGetConfig { get; }
          BarButtonItem GetbbiGetEventLog { get; }
          BarButtonItem GetbbiGetFireLog { get; }
          BarButtonItem GetbbiCancelTransfer { get; }
          /// <summary>
          /// Progress is an editable bar item paired with a static text item, next to the cancel
          /// button.
          /// </summary>
          BarEditItem GetpbrTransfer { get; }
          BarStaticItem GetlblTransfer { get; }
          NavBarItem GetViewConfig { get; }
          NavBarItem GetViewEventLog { get; }
          NavBarItem GetViewFireLog { get; }
          BarSubItem GetPrintAll { get; }
          BarButtonItem GetPrintConfig { get; }
          BarButtonItem GetPrintEventLog { get; }
          BarButtonItem GetPrintFireLog { get; }
        /// <summary>
        /// Two banded views are exposed separately from the single grid control.
        /// </summary>
        BandedGridView LogView { get; }
        BandedGridView ConfigView { get; }
        Label Title { get; }
        int Width { get; }
        int Height { get; }
        Control.ControlCollection GetControls { get; }
        void Close();
    }
}
