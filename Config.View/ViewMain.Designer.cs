namespace Config.View
{
    public class ViewMain : DevExpress.XtraBars.Ribbon.RibbonForm, Presenter.IViewMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private DevExpress.XtraGrid.GridControl grdGrid;
        private DevExpress.XtraBars.Ribbon.RibbonControl rcMain;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        #region Properties

        /// <summary>
        /// Returns reference to the new button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettsbNew
        {
            get { return this.bbiNew; }
        }

        /// <summary>
        /// Returns reference to the open button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettsbOpen
        {
            get { return this.bbiOpen; }
        }

        /// <summary>
        /// Returns reference to the save button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettsbSave
        {
            get { return this.bbiSave; }
        }

        /// <summary>
        /// Returns reference to the saveAs sub menu.
        /// </summary>
        public DevExpress.XtraBars.BarSubItem GettmiSaveAs
        {
            get { return this.bbiSaveAs; }
        }

        /// <summary>
        /// Returns reference to the saveAsGas menu item.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettmiSaveAsGas
        {
            get { return this.bbiSaveAsGasFile; }
        }

        /// <summary>
        /// Returns reference to the saveAsPdf menu item.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettmiSaveAsPdf
        {
            get { return this.bbiSaveAsPDFFile; }
        }

        /// <summary>
        /// Returns reference to the saveAsXls menu item.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettmiSaveAsXls
        {
            get { return this.bbiSaveAsXLSFile; }
        }

        /// <summary>
        /// Returns reference to the exit button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettmiExit
        {
            get { return this.bbiExit; }
        }

        /// <summary>
        /// Returns reference to the static item used to display transfer information.
        /// </summary>
        public DevExpress.XtraBars.BarStaticItem GetlblTransfer
        {
            get { return this.bsiTransfer; }
        }

        /// <summary>
        /// Returns reference to the editor item containing the bar.
        /// </summary>
        public DevExpress.XtraBars.BarEditItem GetpbrTransfer
        {
            get { return this.beiTransferImage; }
        }

        /// <summary>
        /// Returns the reference to the MRUFPanel.
        /// </summary>
        public DevExpress.XtraEditors.PanelControl MrufPanel
        {
            get { return this.mrufPanel; }
        }

        /// <summary>
        /// Returns reference to the about button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GettmiAbout
        {
            get { return this.bbiAbout; }
        }

        /// <summary>
        /// Returns the small images.
        /// </summary>
        public System.Windows.Forms.ImageList SmallImages
        {
            get { return this.ilImages16; }
        }

        /// <summary>
        /// Returns a reference to the application menu.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.ApplicationMenu ApplicationMenu
        {
            get { return this.amAppMain; }
        }

        /// <summary>
        /// Returns a reference to the quick access toolbar.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbar QuickAccessToolbar
        {
            get { return this.rcMain.Toolbar; }
        }

        /// <summary>
        /// Returns a reference to the ribbon component.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonControl RibbonControl
        {
            get { return this.rcMain; }
        }

        /// <summary>
        /// Returns a reference to the grid.
        /// </summary>
        public DevExpress.XtraGrid.GridControl Grid
        {
            get { return this.grdGrid; }
        }

        /// <summary>
        /// Returns a reference to the get config button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GetbbiGetConfig
        {
            get { return this.bbiGetConfig; }
        }

        /// <summary>
        /// Returns a reference to the get event log button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GetbbiGetEventLog
        {
            get { return this.bbiGetEventLog; }
        }

        /// <summary>
        /// Returns a reference to the get fire log button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GetbbiGetFireLog
        {
            get { return this.bbiGetFireLog; }
        }

        /// <summary>
        /// Returns a reference to the cancel transfer button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GetbbiCancelTransfer
        {
            get { return this.bbiCancelTransfer; }
        }

        /// <summary>
        /// Returns a reference to the view config button.
        /// </summary>
        public DevExpress.XtraNavBar.NavBarItem GetViewConfig
        {
            get { return this.nbiConfig; }
        }

        /// <summary>
        /// Returns a reference to the view event log button.
        /// </summary>
        public DevExpress.XtraNavBar.NavBarItem GetViewEventLog
        {
            get { return this.nbiEventLog; }
        }

        /// <summary>
        /// Returns a reference to the view fire log button.
        /// </summary>
        public DevExpress.XtraNavBar.NavBarItem GetViewFireLog
        {
            get { return this.nbiFireLog; }
        }

        /// <summary>
        /// Returns a reference to the print sub menu.
        /// </summary>
        public DevExpress.XtraBars.BarSubItem GetPrintAll
        {
            get { return this.bbiPrint; }
        }

        /// <summary>
        /// Returns a reference to the print config button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GetPrintConfig
        {
            get { return this.bbiPrintConfig; }
        }

        /// <summary>
        /// Returns a reference to the print event log button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GetPrintEventLog
        {
            get { return this.bbiPrintEventLog; }
        }

        /// <summary>
        /// Returns a reference to the print fire log button.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem GetPrintFireLog
        {
            get { return this.bbiPrintFireLog; }
        }

        /// <summary>
        /// Returns a reference to the log view.
        /// </summary>
        public DevExpress.XtraGrid.Views.BandedGrid.BandedGridView LogView
        {
            get { return this.bgvLog; }
        }

        /// <summary>
        /// Returns a reference to the config view.
        /// </summary>
        public DevExpress.XtraGrid.Views.BandedGrid.BandedGridView ConfigView
        {
            get { return this.bgvConfig; }
        }

        /// <summary>
        /// Returns a reference to the title.
        /// </summary>
        public System.Windows.Forms.Label Title
        {
            get { return this.lblTitle; }
        }

        /// <summary>
        /// Returns a reference to the controls.
        /// </summary>
        public System.Windows.Forms.Control.ControlCollection GetControls
        {
            get { return this.Controls; }
        }
        #endregion
        #region Variables

        /// <summary>
        /// Holds the company name.
        /// </summary>
        private string company = "";

        /// <summary>
        /// Holds the culture.
        /// </summary>
        private string culture = "";

        /// <summary>
        /// Holds the copyright.
        /// </summary>
        private string copyright = "";

        /// <summary>
        /// Holds the locale.
        /// </summary>
        private string locale = "";
        private Presenter.ViewMainPresenter presenter;
        private string[] args;

        #endregion
        /// <summary>
        /// Constructor for the view.
        /// </summary>
        /// <param name="args">A reference to the command line args.</param>
        public ViewMain(string[] args)
        {
            InitializeComponent();

            //initialize strings
            company = System.Configuration.ConfigurationManager.AppSettings.Get("Company");
            culture = System.Configuration.ConfigurationManager.AppSettings.Get("Culture");
            copyright = System.Configuration.ConfigurationManager.AppSettings.Get("Copyright");
            locale = System.Configuration.ConfigurationManager.AppSettings.Get("Locale");

            this.args = args;
        }

        /// <summary>
        /// Fires when the system starts.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                //get version
                System.Version version = System.Reflection.Assembly.GetAssembly(typeof(ViewMain)).GetName().Version;

                //initialize the presenter
                this.presenter = new Presenter.ViewMainPresenter(this, this.args, company, locale, copyright, version);

                //fade out the splash screen
                AdvancedSplash.Splash.Fadeout();
            }
            catch
            {
                System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("Config.View.Resources.ViewMain", typeof(ViewMain).Assembly);

                AdvancedSplash.Splash.Fadeout();
                System.Windows.Forms.MessageBox.Show(resourceManager.GetString("Str_Failed_To_Start"), resourceManager.GetString("Str_Error"), System.Windows.Forms.MessageBoxButtons.OK);
                this.Close();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewMain));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.grdGrid = new DevExpress.XtraGrid.GridControl();
            this.bgvConfig = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.colTLSetting = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bgvLog = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colEntryNo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTime = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOrigin = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCircuit = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCondition = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.rcMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.amAppMain = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.bbiNew = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOpen = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSave = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveAs = new DevExpress.XtraBars.BarSubItem();
            this.bbiSaveAsGasFile = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveAsPDFFile = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveAsXLSFile = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPrint = new DevExpress.XtraBars.BarSubItem();
            this.bbiPrintConfig = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPrintEventLog = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPrintFireLog = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExit = new DevExpress.XtraBars.BarButtonItem();
            this.mrufPopupControlContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.mrufPanel = new DevExpress.XtraEditors.PanelControl();
            this.mrufHeader = new DevExpress.XtraEditors.LabelControl();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.ilImages16 = new System.Windows.Forms.ImageList(this.components);
            this.beiTransferImage = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.bsiHint = new DevExpress.XtraBars.BarStaticItem();
            this.bsiCoords = new DevExpress.XtraBars.BarStaticItem();
            this.bsiTransfer = new DevExpress.XtraBars.BarStaticItem();
            this.bbiAbout = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGetConfig = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGetEventLog = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGetFireLog = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCancelTransfer = new DevExpress.XtraBars.BarButtonItem();
            this.ilImages32 = new System.Windows.Forms.ImageList(this.components);
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgDrawing = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.riPassCode = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riComPortCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.sbrStatus = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem2 = new DevExpress.XtraBars.BarEditItem();
            this.navBar = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiConfig = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiEventLog = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiFireLog = new DevExpress.XtraNavBar.NavBarItem();
            this.pmePrint = new DevExpress.XtraBars.PopupMenu(this.components);
            this.pmeSaveAs = new DevExpress.XtraBars.PopupMenu(this.components);
            this.lblTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grdGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bgvConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bgvLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amAppMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mrufPopupControlContainer)).BeginInit();
            this.mrufPopupControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mrufPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPassCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComPortCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmePrint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmeSaveAs)).BeginInit();
            this.SuspendLayout();
            // 
            // grdGrid
            // 
            resources.ApplyResources(this.grdGrid, "grdGrid");
            // 
            // grdGrid.EmbeddedNavigator
            // 
            this.grdGrid.EmbeddedNavigator.AccessibleDescription = resources.GetString("grdGrid.EmbeddedNavigator.AccessibleDescription");
            this.grdGrid.EmbeddedNavigator.AccessibleName = resources.GetString("grdGrid.EmbeddedNavigator.AccessibleName");
            this.grdGrid.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("grdGrid.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.grdGrid.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grdGrid.EmbeddedNavigator.Anchor")));
            this.grdGrid.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdGrid.EmbeddedNavigator.BackgroundImage")));
            this.grdGrid.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("grdGrid.EmbeddedNavigator.BackgroundImageLayout")));
            this.grdGrid.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grdGrid.EmbeddedNavigator.ImeMode")));
            this.grdGrid.EmbeddedNavigator.MaximumSize = ((System.Drawing.Size)(resources.GetObject("grdGrid.EmbeddedNavigator.MaximumSize")));
            this.grdGrid.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("grdGrid.EmbeddedNavigator.TextLocation")));
            this.grdGrid.EmbeddedNavigator.ToolTip = resources.GetString("grdGrid.EmbeddedNavigator.ToolTip");
            this.grdGrid.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("grdGrid.EmbeddedNavigator.ToolTipIconType")));
            this.grdGrid.EmbeddedNavigator.ToolTipTitle = resources.GetString("grdGrid.EmbeddedNavigator.ToolTipTitle");
            this.grdGrid.MainView = this.bgvConfig;
            this.grdGrid.Name = "grdGrid";
            this.grdGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bgvConfig,
            this.bgvLog});
            // 
            // bgvConfig
            // 
            resources.ApplyResources(this.bgvConfig, "bgvConfig");
            this.bgvConfig.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colTLSetting});
            this.bgvConfig.GridControl = this.grdGrid;
            this.bgvConfig.LevelIndent = 0;
            this.bgvConfig.Name = "bgvConfig";
            this.bgvConfig.OptionsBehavior.Editable = false;
            this.bgvConfig.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.bgvConfig.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.CheckAllDetails;
            this.bgvConfig.OptionsFilter.UseNewCustomFilterDialog = true;
            this.bgvConfig.OptionsPrint.ExpandAllDetails = true;
            this.bgvConfig.OptionsPrint.PrintDetails = true;
            this.bgvConfig.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.bgvConfig.OptionsSelection.UseIndicatorForSelection = false;
            this.bgvConfig.OptionsView.RowAutoHeight = true;
            this.bgvConfig.OptionsView.ShowGroupPanel = false;
            this.bgvConfig.OptionsView.ShowIndicator = false;
            // 
            // colTLSetting
            // 
            resources.ApplyResources(this.colTLSetting, "colTLSetting");
            this.colTLSetting.FieldName = "Setting";
            this.colTLSetting.Name = "colTLSetting";
            // 
            // bgvLog
            // 
            this.bgvLog.Appearance.BandPanel.Options.UseTextOptions = true;
            this.bgvLog.Appearance.BandPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bgvLog.AppearancePrint.BandPanel.Options.UseTextOptions = true;
            this.bgvLog.AppearancePrint.BandPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bgvLog.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1});
            resources.ApplyResources(this.bgvLog, "bgvLog");
            this.bgvLog.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colEntryNo,
            this.colDate,
            this.colTime,
            this.colOrigin,
            this.colCircuit,
            this.colCondition});
            this.bgvLog.GridControl = this.grdGrid;
            this.bgvLog.LevelIndent = 0;
            this.bgvLog.Name = "bgvLog";
            this.bgvLog.OptionsBehavior.Editable = false;
            this.bgvLog.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.bgvLog.OptionsFilter.UseNewCustomFilterDialog = true;
            this.bgvLog.OptionsPrint.ExpandAllDetails = true;
            this.bgvLog.OptionsPrint.PrintDetails = true;
            this.bgvLog.OptionsView.RowAutoHeight = true;
            this.bgvLog.OptionsView.ShowIndicator = false;
            // 
            // gridBand1
            // 
            this.gridBand1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gridBand1, "gridBand1");
            this.gridBand1.Columns.Add(this.colEntryNo);
            this.gridBand1.Columns.Add(this.colDate);
            this.gridBand1.Columns.Add(this.colTime);
            this.gridBand1.Columns.Add(this.colOrigin);
            this.gridBand1.Columns.Add(this.colCircuit);
            this.gridBand1.Columns.Add(this.colCondition);
            this.gridBand1.VisibleIndex = 0;
            // 
            // colEntryNo
            // 
            this.colEntryNo.AppearanceCell.Options.UseTextOptions = true;
            this.colEntryNo.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colEntryNo, "colEntryNo");
            this.colEntryNo.FieldName = "EntryNo";
            this.colEntryNo.Name = "colEntryNo";
            this.colEntryNo.OptionsColumn.FixedWidth = true;
            this.colEntryNo.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            // 
            // colDate
            // 
            this.colDate.AppearanceCell.Options.UseTextOptions = true;
            this.colDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colDate, "colDate");
            this.colDate.FieldName = "Date";
            this.colDate.Name = "colDate";
            this.colDate.OptionsColumn.AllowEdit = false;
            this.colDate.OptionsColumn.FixedWidth = true;
            this.colDate.OptionsColumn.ReadOnly = true;
            // 
            // colTime
            // 
            this.colTime.AppearanceCell.Options.UseTextOptions = true;
            this.colTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.colTime, "colTime");
            this.colTime.FieldName = "Time";
            this.colTime.Name = "colTime";
            this.colTime.OptionsColumn.AllowEdit = false;
            this.colTime.OptionsColumn.FixedWidth = true;
            this.colTime.OptionsColumn.ReadOnly = true;
            // 
            // colOrigin
            // 
            resources.ApplyResources(this.colOrigin, "colOrigin");
            this.colOrigin.FieldName = "Origin";
            this.colOrigin.Name = "colOrigin";
            // 
            // colCircuit
            // 
            resources.ApplyResources(this.colCircuit, "colCircuit");
            this.colCircuit.FieldName = "Circuit";
            this.colCircuit.Name = "colCircuit";
            // 
            // colCondition
            // 
            resources.ApplyResources(this.colCondition, "colCondition");
            this.colCondition.FieldName = "Condition";
            this.colCondition.Name = "colCondition";
            // 
            // dlgOpen
            // 
            this.dlgOpen.FileName = "openFileDialog1";
            resources.ApplyResources(this.dlgOpen, "dlgOpen");
            // 
            // dlgSave
            // 
            resources.ApplyResources(this.dlgSave, "dlgSave");
            // 
            // rcMain
            // 
            resources.ApplyResources(this.rcMain, "rcMain");
            this.rcMain.ApplicationButtonDropDownControl = this.amAppMain;
            this.rcMain.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("rcMain.ApplicationButtonImageOptions.Image")));
            this.rcMain.Controller = this.barAndDockingController1;
            this.rcMain.ExpandCollapseItem.Id = 0;
            this.rcMain.ExpandCollapseItem.ImageOptions.ImageIndex = ((int)(resources.GetObject("rcMain.ExpandCollapseItem.ImageOptions.ImageIndex")));
            this.rcMain.ExpandCollapseItem.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("rcMain.ExpandCollapseItem.ImageOptions.LargeImageIndex")));
            this.rcMain.ExpandCollapseItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("rcMain.ExpandCollapseItem.ImageOptions.SvgImage")));
            this.rcMain.ExpandCollapseItem.SearchTags = resources.GetString("rcMain.ExpandCollapseItem.SearchTags");
            this.rcMain.Images = this.ilImages16;
            this.rcMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rcMain.SearchEditItem,
            this.rcMain.ExpandCollapseItem,
            this.bbiNew,
            this.bbiSave,
            this.bbiExit,
            this.beiTransferImage,
            this.bsiHint,
            this.bsiCoords,
            this.bsiTransfer,
            this.bbiAbout,
            this.bbiGetConfig,
            this.bbiGetEventLog,
            this.bbiGetFireLog,
            this.bbiOpen,
            this.bbiPrintConfig,
            this.bbiPrintEventLog,
            this.bbiPrintFireLog,
            this.bbiPrint,
            this.bbiCancelTransfer,
            this.bbiSaveAsGasFile,
            this.bbiSaveAsPDFFile,
            this.bbiSaveAsXLSFile,
            this.bbiSaveAs});
            this.rcMain.ItemsVertAlign = DevExpress.Utils.VertAlignment.Center;
            this.rcMain.LargeImages = this.ilImages32;
            this.rcMain.MaxItemId = 58;
            this.rcMain.Name = "rcMain";
            this.rcMain.PageHeaderItemLinks.Add(this.bbiAbout);
            this.rcMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome});
            this.rcMain.QuickToolbarItemLinks.Add(this.bbiNew);
            this.rcMain.QuickToolbarItemLinks.Add(this.bbiOpen);
            this.rcMain.QuickToolbarItemLinks.Add(this.bbiSave);
            this.rcMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riPassCode,
            this.repositoryItemProgressBar1,
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemTextEdit1,
            this.repositoryItemComboBox1,
            this.riComPortCombo});
            this.rcMain.ShowToolbarCustomizeItem = false;
            this.rcMain.StatusBar = this.sbrStatus;
            this.rcMain.Toolbar.ShowCustomizeItem = false;
            // 
            // amAppMain
            // 
            this.amAppMain.ItemLinks.Add(this.bbiNew);
            this.amAppMain.ItemLinks.Add(this.bbiOpen);
            this.amAppMain.ItemLinks.Add(this.bbiSave);
            this.amAppMain.ItemLinks.Add(this.bbiSaveAs);
            this.amAppMain.ItemLinks.Add(this.bbiPrint, true);
            this.amAppMain.ItemLinks.Add(this.bbiExit, true);
            this.amAppMain.Name = "amAppMain";
            this.amAppMain.Ribbon = this.rcMain;
            this.amAppMain.RightPaneControlContainer = this.mrufPopupControlContainer;
            this.amAppMain.ShowRightPane = true;
            // 
            // bbiNew
            // 
            resources.ApplyResources(this.bbiNew, "bbiNew");
            this.bbiNew.Id = 18;
            this.bbiNew.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiNew.ImageOptions.ImageIndex")));
            this.bbiNew.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiNew.ImageOptions.LargeImageIndex")));
            this.bbiNew.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiNew.ImageOptions.SvgImage")));
            this.bbiNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            this.bbiNew.Name = "bbiNew";
            // 
            // bbiOpen
            // 
            resources.ApplyResources(this.bbiOpen, "bbiOpen");
            this.bbiOpen.Id = 47;
            this.bbiOpen.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiOpen.ImageOptions.ImageIndex")));
            this.bbiOpen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiOpen.ImageOptions.LargeImageIndex")));
            this.bbiOpen.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiOpen.ImageOptions.SvgImage")));
            this.bbiOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
            this.bbiOpen.Name = "bbiOpen";
            // 
            // bbiSave
            // 
            resources.ApplyResources(this.bbiSave, "bbiSave");
            this.bbiSave.Id = 20;
            this.bbiSave.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiSave.ImageOptions.ImageIndex")));
            this.bbiSave.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiSave.ImageOptions.LargeImageIndex")));
            this.bbiSave.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiSave.ImageOptions.SvgImage")));
            this.bbiSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.bbiSave.Name = "bbiSave";
            // 
            // bbiSaveAs
            // 
            resources.ApplyResources(this.bbiSaveAs, "bbiSaveAs");
            this.bbiSaveAs.Id = 57;
            this.bbiSaveAs.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiSaveAs.ImageOptions.ImageIndex")));
            this.bbiSaveAs.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiSaveAs.ImageOptions.LargeImageIndex")));
            this.bbiSaveAs.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiSaveAs.ImageOptions.SvgImage")));
            this.bbiSaveAs.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSaveAsGasFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSaveAsPDFFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiSaveAsXLSFile)});
            this.bbiSaveAs.MenuAppearance.MenuCaption.Font = ((System.Drawing.Font)(resources.GetObject("bbiSaveAs.MenuAppearance.MenuCaption.Font")));
            this.bbiSaveAs.MenuAppearance.MenuCaption.Options.UseFont = true;
            this.bbiSaveAs.Name = "bbiSaveAs";
            this.bbiSaveAs.ShowMenuCaption = true;
            // 
            // bbiSaveAsGasFile
            // 
            resources.ApplyResources(this.bbiSaveAsGasFile, "bbiSaveAsGasFile");
            this.bbiSaveAsGasFile.Id = 54;
            this.bbiSaveAsGasFile.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiSaveAsGasFile.ImageOptions.ImageIndex")));
            this.bbiSaveAsGasFile.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiSaveAsGasFile.ImageOptions.LargeImageIndex")));
            this.bbiSaveAsGasFile.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiSaveAsGasFile.ImageOptions.SvgImage")));
            this.bbiSaveAsGasFile.Name = "bbiSaveAsGasFile";
            // 
            // bbiSaveAsPDFFile
            // 
            resources.ApplyResources(this.bbiSaveAsPDFFile, "bbiSaveAsPDFFile");
            this.bbiSaveAsPDFFile.Id = 55;
            this.bbiSaveAsPDFFile.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiSaveAsPDFFile.ImageOptions.ImageIndex")));
            this.bbiSaveAsPDFFile.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiSaveAsPDFFile.ImageOptions.LargeImageIndex")));
            this.bbiSaveAsPDFFile.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiSaveAsPDFFile.ImageOptions.SvgImage")));
            this.bbiSaveAsPDFFile.Name = "bbiSaveAsPDFFile";
            // 
            // bbiSaveAsXLSFile
            // 
            resources.ApplyResources(this.bbiSaveAsXLSFile, "bbiSaveAsXLSFile");
            this.bbiSaveAsXLSFile.Id = 56;
            this.bbiSaveAsXLSFile.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiSaveAsXLSFile.ImageOptions.ImageIndex")));
            this.bbiSaveAsXLSFile.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiSaveAsXLSFile.ImageOptions.LargeImageIndex")));
            this.bbiSaveAsXLSFile.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiSaveAsXLSFile.ImageOptions.SvgImage")));
            this.bbiSaveAsXLSFile.Name = "bbiSaveAsXLSFile";
            // 
            // bbiPrint
            // 
            resources.ApplyResources(this.bbiPrint, "bbiPrint");
            this.bbiPrint.Id = 52;
            this.bbiPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiPrint.ImageOptions.ImageIndex")));
            this.bbiPrint.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiPrint.ImageOptions.LargeImageIndex")));
            this.bbiPrint.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiPrint.ImageOptions.SvgImage")));
            this.bbiPrint.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPrintConfig),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPrintEventLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPrintFireLog)});
            this.bbiPrint.MenuAppearance.MenuCaption.Font = ((System.Drawing.Font)(resources.GetObject("bbiPrint.MenuAppearance.MenuCaption.Font")));
            this.bbiPrint.MenuAppearance.MenuCaption.Options.UseFont = true;
            this.bbiPrint.Name = "bbiPrint";
            this.bbiPrint.ShowMenuCaption = true;
            // 
            // bbiPrintConfig
            // 
            resources.ApplyResources(this.bbiPrintConfig, "bbiPrintConfig");
            this.bbiPrintConfig.Id = 49;
            this.bbiPrintConfig.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiPrintConfig.ImageOptions.ImageIndex")));
            this.bbiPrintConfig.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiPrintConfig.ImageOptions.LargeImageIndex")));
            this.bbiPrintConfig.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiPrintConfig.ImageOptions.SvgImage")));
            this.bbiPrintConfig.Name = "bbiPrintConfig";
            // 
            // bbiPrintEventLog
            // 
            resources.ApplyResources(this.bbiPrintEventLog, "bbiPrintEventLog");
            this.bbiPrintEventLog.Id = 50;
            this.bbiPrintEventLog.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiPrintEventLog.ImageOptions.ImageIndex")));
            this.bbiPrintEventLog.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiPrintEventLog.ImageOptions.LargeImageIndex")));
            this.bbiPrintEventLog.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiPrintEventLog.ImageOptions.SvgImage")));
            this.bbiPrintEventLog.Name = "bbiPrintEventLog";
            // 
            // bbiPrintFireLog
            // 
            resources.ApplyResources(this.bbiPrintFireLog, "bbiPrintFireLog");
            this.bbiPrintFireLog.Id = 51;
            this.bbiPrintFireLog.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiPrintFireLog.ImageOptions.ImageIndex")));
            this.bbiPrintFireLog.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiPrintFireLog.ImageOptions.LargeImageIndex")));
            this.bbiPrintFireLog.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiPrintFireLog.ImageOptions.SvgImage")));
            this.bbiPrintFireLog.Name = "bbiPrintFireLog";
            // 
            // bbiExit
            // 
            resources.ApplyResources(this.bbiExit, "bbiExit");
            this.bbiExit.Id = 22;
            this.bbiExit.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiExit.ImageOptions.ImageIndex")));
            this.bbiExit.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiExit.ImageOptions.LargeImageIndex")));
            this.bbiExit.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiExit.ImageOptions.SvgImage")));
            this.bbiExit.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4));
            this.bbiExit.Name = "bbiExit";
            // 
            // mrufPopupControlContainer
            // 
            resources.ApplyResources(this.mrufPopupControlContainer, "mrufPopupControlContainer");
            this.mrufPopupControlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mrufPopupControlContainer.Controls.Add(this.mrufPanel);
            this.mrufPopupControlContainer.Controls.Add(this.mrufHeader);
            this.mrufPopupControlContainer.Name = "mrufPopupControlContainer";
            this.mrufPopupControlContainer.Ribbon = this.rcMain;
            // 
            // mrufPanel
            // 
            resources.ApplyResources(this.mrufPanel, "mrufPanel");
            this.mrufPanel.Name = "mrufPanel";
            // 
            // mrufHeader
            // 
            resources.ApplyResources(this.mrufHeader, "mrufHeader");
            this.mrufHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("mrufHeader.Appearance.Font")));
            this.mrufHeader.Appearance.Options.UseFont = true;
            this.mrufHeader.Name = "mrufHeader";
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.LookAndFeel.SkinName = "Sharp";
            this.barAndDockingController1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            // 
            // ilImages16
            // 
            this.ilImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages16.ImageStream")));
            this.ilImages16.TransparentColor = System.Drawing.Color.Fuchsia;
            this.ilImages16.Images.SetKeyName(0, "16 x 16 - New.ico");
            this.ilImages16.Images.SetKeyName(1, "16 x 16 - Open.ico");
            this.ilImages16.Images.SetKeyName(2, "16 x 16 - Save.ico");
            this.ilImages16.Images.SetKeyName(3, "16 x 16 - Save As.ico");
            this.ilImages16.Images.SetKeyName(4, "16 x 16 - Quit.ico");
            this.ilImages16.Images.SetKeyName(5, "16 x 16 - Site.ico");
            this.ilImages16.Images.SetKeyName(6, "16 x 16 - Add.gif");
            this.ilImages16.Images.SetKeyName(7, "16 x 16 - Edit Panel.gif");
            this.ilImages16.Images.SetKeyName(8, "16 x 16 - Delete Panel.ico");
            this.ilImages16.Images.SetKeyName(9, "16 x 16 - Get Config (straight on).ico");
            this.ilImages16.Images.SetKeyName(10, "16 x 16 - Get Normal Gas Log (straight on).ico");
            this.ilImages16.Images.SetKeyName(11, "16 x 16 - Get Fire Gas Log (straight on).ico");
            this.ilImages16.Images.SetKeyName(12, "16 x 16 - About.ico");
            this.ilImages16.Images.SetKeyName(13, "16 x 16 - Config.ico");
            this.ilImages16.Images.SetKeyName(14, "16 x 16 - Normal Gas Log.ico");
            this.ilImages16.Images.SetKeyName(15, "16 x 16 - Fire Gas Log.ico");
            this.ilImages16.Images.SetKeyName(16, "16 x 16 - Print.ico");
            this.ilImages16.Images.SetKeyName(17, "16 x 16 - Print Config.ico");
            this.ilImages16.Images.SetKeyName(18, "16 x 16 - Print Event Log.ico");
            this.ilImages16.Images.SetKeyName(19, "16 x 16 - Print Fire Log.ico");
            this.ilImages16.Images.SetKeyName(20, "16 x 16 - Stop Transfer.ico");
            this.ilImages16.Images.SetKeyName(21, "16 x 16 - Save As Gas.ico");
            this.ilImages16.Images.SetKeyName(22, "16 x 16 - Save As PDF.ico");
            this.ilImages16.Images.SetKeyName(23, "16 x 16 - Save As Xls.ico");
            // 
            // beiTransferImage
            // 
            resources.ApplyResources(this.beiTransferImage, "beiTransferImage");
            this.beiTransferImage.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.beiTransferImage.Edit = this.repositoryItemProgressBar1;
            this.beiTransferImage.Id = 23;
            this.beiTransferImage.ImageOptions.ImageIndex = ((int)(resources.GetObject("beiTransferImage.ImageOptions.ImageIndex")));
            this.beiTransferImage.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("beiTransferImage.ImageOptions.LargeImageIndex")));
            this.beiTransferImage.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("beiTransferImage.ImageOptions.SvgImage")));
            this.beiTransferImage.Name = "beiTransferImage";
            this.beiTransferImage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemProgressBar1
            // 
            resources.ApplyResources(this.repositoryItemProgressBar1, "repositoryItemProgressBar1");
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // bsiHint
            // 
            resources.ApplyResources(this.bsiHint, "bsiHint");
            this.bsiHint.Id = 24;
            this.bsiHint.ImageOptions.ImageIndex = ((int)(resources.GetObject("bsiHint.ImageOptions.ImageIndex")));
            this.bsiHint.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bsiHint.ImageOptions.LargeImageIndex")));
            this.bsiHint.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bsiHint.ImageOptions.SvgImage")));
            this.bsiHint.Name = "bsiHint";
            this.bsiHint.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bsiCoords
            // 
            resources.ApplyResources(this.bsiCoords, "bsiCoords");
            this.bsiCoords.Id = 25;
            this.bsiCoords.ImageOptions.ImageIndex = ((int)(resources.GetObject("bsiCoords.ImageOptions.ImageIndex")));
            this.bsiCoords.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bsiCoords.ImageOptions.LargeImageIndex")));
            this.bsiCoords.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bsiCoords.ImageOptions.SvgImage")));
            this.bsiCoords.Name = "bsiCoords";
            // 
            // bsiTransfer
            // 
            resources.ApplyResources(this.bsiTransfer, "bsiTransfer");
            this.bsiTransfer.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiTransfer.Id = 26;
            this.bsiTransfer.ImageOptions.ImageIndex = ((int)(resources.GetObject("bsiTransfer.ImageOptions.ImageIndex")));
            this.bsiTransfer.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bsiTransfer.ImageOptions.LargeImageIndex")));
            this.bsiTransfer.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bsiTransfer.ImageOptions.SvgImage")));
            this.bsiTransfer.Name = "bsiTransfer";
            this.bsiTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiAbout
            // 
            resources.ApplyResources(this.bbiAbout, "bbiAbout");
            this.bbiAbout.Id = 30;
            this.bbiAbout.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiAbout.ImageOptions.ImageIndex")));
            this.bbiAbout.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiAbout.ImageOptions.LargeImageIndex")));
            this.bbiAbout.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiAbout.ImageOptions.SvgImage")));
            this.bbiAbout.Name = "bbiAbout";
            // 
            // bbiGetConfig
            // 
            resources.ApplyResources(this.bbiGetConfig, "bbiGetConfig");
            this.bbiGetConfig.Id = 38;
            this.bbiGetConfig.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiGetConfig.ImageOptions.ImageIndex")));
            this.bbiGetConfig.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiGetConfig.ImageOptions.LargeImageIndex")));
            this.bbiGetConfig.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiGetConfig.ImageOptions.SvgImage")));
            this.bbiGetConfig.Name = "bbiGetConfig";
            // 
            // bbiGetEventLog
            // 
            resources.ApplyResources(this.bbiGetEventLog, "bbiGetEventLog");
            this.bbiGetEventLog.Id = 42;
            this.bbiGetEventLog.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiGetEventLog.ImageOptions.ImageIndex")));
            this.bbiGetEventLog.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiGetEventLog.ImageOptions.LargeImageIndex")));
            this.bbiGetEventLog.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiGetEventLog.ImageOptions.SvgImage")));
            this.bbiGetEventLog.Name = "bbiGetEventLog";
            // 
            // bbiGetFireLog
            // 
            resources.ApplyResources(this.bbiGetFireLog, "bbiGetFireLog");
            this.bbiGetFireLog.Id = 43;
            this.bbiGetFireLog.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiGetFireLog.ImageOptions.ImageIndex")));
            this.bbiGetFireLog.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiGetFireLog.ImageOptions.LargeImageIndex")));
            this.bbiGetFireLog.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiGetFireLog.ImageOptions.SvgImage")));
            this.bbiGetFireLog.Name = "bbiGetFireLog";
            // 
            // bbiCancelTransfer
            // 
            resources.ApplyResources(this.bbiCancelTransfer, "bbiCancelTransfer");
            this.bbiCancelTransfer.GroupIndex = 1;
            this.bbiCancelTransfer.Id = 53;
            this.bbiCancelTransfer.ImageOptions.ImageIndex = ((int)(resources.GetObject("bbiCancelTransfer.ImageOptions.ImageIndex")));
            this.bbiCancelTransfer.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiCancelTransfer.ImageOptions.LargeImageIndex")));
            this.bbiCancelTransfer.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiCancelTransfer.ImageOptions.SvgImage")));
            this.bbiCancelTransfer.Name = "bbiCancelTransfer";
            // 
            // ilImages32
            // 
            this.ilImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages32.ImageStream")));
            this.ilImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages32.Images.SetKeyName(0, "New.ico");
            this.ilImages32.Images.SetKeyName(1, "32 x 32 - Open.ico");
            this.ilImages32.Images.SetKeyName(2, "32 x 32 - Save.ico");
            this.ilImages32.Images.SetKeyName(3, "32 x 32 - Save As.ico");
            this.ilImages32.Images.SetKeyName(4, "32 x 32 - Quit.ico");
            this.ilImages32.Images.SetKeyName(5, "32 x 32 - Site.ico");
            this.ilImages32.Images.SetKeyName(6, "32 x 32 - Add.gif");
            this.ilImages32.Images.SetKeyName(7, "32 x 32 - Edit Panel.gif");
            this.ilImages32.Images.SetKeyName(8, "32 x 32 - Delete Panel.ico");
            this.ilImages32.Images.SetKeyName(9, "32 x 32 - Get Config (straight on).ico");
            this.ilImages32.Images.SetKeyName(10, "32 x 32 - Get Normal Gas Log (straight on).ico");
            this.ilImages32.Images.SetKeyName(11, "32 x 32 - Get Fire Gas Log (straight on).ico");
            this.ilImages32.Images.SetKeyName(12, "32 x 32 - About.ico");
            this.ilImages32.Images.SetKeyName(13, "32 x 32 - Config.ico");
            this.ilImages32.Images.SetKeyName(14, "32 x 32 - Event Log.ico");
            this.ilImages32.Images.SetKeyName(15, "32 x 32 - Fire Log.ico");
            this.ilImages32.Images.SetKeyName(16, "32 x 32 - Print.ico");
            this.ilImages32.Images.SetKeyName(17, "32 x 32 - Print Config.ico");
            this.ilImages32.Images.SetKeyName(18, "32 x 32 - Print Event Log.ico");
            this.ilImages32.Images.SetKeyName(19, "32 x 32 - Print Fire Log.ico");
            this.ilImages32.Images.SetKeyName(20, "32 x 32 - Stop Transfer.ico");
            this.ilImages32.Images.SetKeyName(21, "32 x 32 - Save As Gas.ico");
            this.ilImages32.Images.SetKeyName(22, "32 x 32 - Save as PDF.ico");
            this.ilImages32.Images.SetKeyName(23, "32 x 32 - Save As Xls.ico");
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgDrawing});
            this.rpHome.Name = "rpHome";
            resources.ApplyResources(this.rpHome, "rpHome");
            // 
            // rpgDrawing
            // 
            this.rpgDrawing.ItemLinks.Add(this.bbiGetConfig);
            this.rpgDrawing.ItemLinks.Add(this.bbiGetEventLog);
            this.rpgDrawing.ItemLinks.Add(this.bbiGetFireLog);
            this.rpgDrawing.ItemLinks.Add(this.bbiCancelTransfer, true, "", "", true);
            this.rpgDrawing.Name = "rpgDrawing";
            this.rpgDrawing.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgDrawing, "rpgDrawing");
            // 
            // riPassCode
            // 
            this.riPassCode.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.riPassCode, "riPassCode");
            this.riPassCode.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riPassCode.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riPassCode.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("riPassCode.Mask.AutoComplete")));
            this.riPassCode.Mask.EditMask = resources.GetString("riPassCode.Mask.EditMask");
            this.riPassCode.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("riPassCode.Mask.MaskType")));
            this.riPassCode.MaxLength = 8;
            this.riPassCode.Name = "riPassCode";
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.repositoryItemPopupContainerEdit1.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("repositoryItemPopupContainerEdit1.Appearance.BackColor2")));
            this.repositoryItemPopupContainerEdit1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
            editorButtonImageOptions1.EnableTransparency = false;
            resources.ApplyResources(editorButtonImageOptions1, "editorButtonImageOptions1");
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(serializableAppearanceObject1, "serializableAppearanceObject1");
            serializableAppearanceObject1.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject1.Options.UseBorderColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(serializableAppearanceObject2, "serializableAppearanceObject2");
            serializableAppearanceObject2.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject2.Options.UseBorderColor = true;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(serializableAppearanceObject3, "serializableAppearanceObject3");
            serializableAppearanceObject3.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject3.Options.UseBorderColor = true;
            serializableAppearanceObject4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(serializableAppearanceObject4, "serializableAppearanceObject4");
            serializableAppearanceObject4.BorderColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject4.Options.UseBackColor = true;
            serializableAppearanceObject4.Options.UseBorderColor = true;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))), resources.GetString("repositoryItemPopupContainerEdit1.Buttons1"), ((int)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons2"))), ((bool)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons3"))), ((bool)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons4"))), ((bool)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repositoryItemPopupContainerEdit1.Buttons6"), resources.GetObject("repositoryItemPopupContainerEdit1.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons9"))))});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            this.repositoryItemPopupContainerEdit1.PopupSizeable = false;
            this.repositoryItemPopupContainerEdit1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemPopupContainerEdit1.ShowPopupCloseButton = false;
            this.repositoryItemPopupContainerEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // riComPortCombo
            // 
            resources.ApplyResources(this.riComPortCombo, "riComPortCombo");
            this.riComPortCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riComPortCombo.Buttons"))))});
            this.riComPortCombo.Name = "riComPortCombo";
            this.riComPortCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // sbrStatus
            // 
            resources.ApplyResources(this.sbrStatus, "sbrStatus");
            this.sbrStatus.ItemLinks.Add(this.bsiHint);
            this.sbrStatus.ItemLinks.Add(this.bsiCoords);
            this.sbrStatus.ItemLinks.Add(this.bsiTransfer);
            this.sbrStatus.ItemLinks.Add(this.beiTransferImage);
            this.sbrStatus.Name = "sbrStatus";
            this.sbrStatus.Ribbon = this.rcMain;
            this.sbrStatus.ShowSizeGrip = false;
            // 
            // barButtonItem2
            // 
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 33;
            this.barButtonItem2.ImageOptions.ImageIndex = ((int)(resources.GetObject("barButtonItem2.ImageOptions.ImageIndex")));
            this.barButtonItem2.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItem2.ImageOptions.LargeImageIndex")));
            this.barButtonItem2.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem2.ImageOptions.SvgImage")));
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barEditItem1
            // 
            resources.ApplyResources(this.barEditItem1, "barEditItem1");
            this.barEditItem1.Edit = this.riPassCode;
            this.barEditItem1.EditValue = "";
            this.barEditItem1.Id = 17;
            this.barEditItem1.ImageOptions.ImageIndex = ((int)(resources.GetObject("barEditItem1.ImageOptions.ImageIndex")));
            this.barEditItem1.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barEditItem1.ImageOptions.LargeImageIndex")));
            this.barEditItem1.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barEditItem1.ImageOptions.SvgImage")));
            this.barEditItem1.Name = "barEditItem1";
            // 
            // barEditItem2
            // 
            resources.ApplyResources(this.barEditItem2, "barEditItem2");
            this.barEditItem2.Edit = this.riPassCode;
            this.barEditItem2.EditValue = "";
            this.barEditItem2.Id = 17;
            this.barEditItem2.ImageOptions.ImageIndex = ((int)(resources.GetObject("barEditItem2.ImageOptions.ImageIndex")));
            this.barEditItem2.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barEditItem2.ImageOptions.LargeImageIndex")));
            this.barEditItem2.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barEditItem2.ImageOptions.SvgImage")));
            this.barEditItem2.Name = "barEditItem2";
            // 
            // navBar
            // 
            resources.ApplyResources(this.navBar, "navBar");
            this.navBar.ActiveGroup = this.navBarGroup1;
            this.navBar.ContentButtonHint = null;
            this.navBar.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1});
            this.navBar.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiConfig,
            this.nbiEventLog,
            this.nbiFireLog});
            this.navBar.LargeImages = this.ilImages32;
            this.navBar.Name = "navBar";
            this.navBar.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBar.SmallImages = this.ilImages16;
            this.navBar.View = new DevExpress.XtraNavBar.ViewInfo.AdvExplorerBarViewInfoRegistrator();
            // 
            // navBarGroup1
            // 
            resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiConfig),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiEventLog),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFireLog)});
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // nbiConfig
            // 
            resources.ApplyResources(this.nbiConfig, "nbiConfig");
            this.nbiConfig.ImageOptions.LargeImageIndex = 13;
            this.nbiConfig.ImageOptions.SmallImageIndex = 13;
            this.nbiConfig.Name = "nbiConfig";
            // 
            // nbiEventLog
            // 
            resources.ApplyResources(this.nbiEventLog, "nbiEventLog");
            this.nbiEventLog.ImageOptions.LargeImageIndex = 14;
            this.nbiEventLog.ImageOptions.SmallImageIndex = 14;
            this.nbiEventLog.Name = "nbiEventLog";
            // 
            // nbiFireLog
            // 
            resources.ApplyResources(this.nbiFireLog, "nbiFireLog");
            this.nbiFireLog.ImageOptions.LargeImageIndex = 15;
            this.nbiFireLog.ImageOptions.SmallImageIndex = 15;
            this.nbiFireLog.Name = "nbiFireLog";
            // 
            // pmePrint
            // 
            this.pmePrint.ItemLinks.Add(this.bbiPrintConfig);
            this.pmePrint.ItemLinks.Add(this.bbiPrintEventLog);
            this.pmePrint.ItemLinks.Add(this.bbiPrintFireLog);
            this.pmePrint.Name = "pmePrint";
            this.pmePrint.Ribbon = this.rcMain;
            // 
            // pmeSaveAs
            // 
            this.pmeSaveAs.ItemLinks.Add(this.bbiSaveAsGasFile);
            this.pmeSaveAs.ItemLinks.Add(this.bbiSaveAsPDFFile);
            this.pmeSaveAs.ItemLinks.Add(this.bbiSaveAsXLSFile);
            this.pmeSaveAs.Name = "pmeSaveAs";
            this.pmeSaveAs.Ribbon = this.rcMain;
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // ViewMain
            // 
            resources.ApplyResources(this, "$this");
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdGrid);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.navBar);
            this.Controls.Add(this.mrufPopupControlContainer);
            this.Controls.Add(this.sbrStatus);
            this.Controls.Add(this.rcMain);
            this.KeyPreview = true;
            this.Name = "ViewMain";
            this.Ribbon = this.rcMain;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StatusBar = this.sbrStatus;
            this.TransparencyKey = System.Drawing.Color.Fuchsia;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.grdGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bgvConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bgvLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rcMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amAppMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mrufPopupControlContainer)).EndInit();
            this.mrufPopupControlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mrufPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPassCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riComPortCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmePrint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmeSaveAs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        int Presenter.IViewMain.Width
        {
            get { return this.Width; }
        }

        int Presenter.IViewMain.Height
        {
            get { return this.Height; }
        }

        void Presenter.IViewMain.Close()
        {
            this.Close();
        }

        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgDrawing;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riPassCode;
        private DevExpress.XtraBars.BarButtonItem bbiNew;
        private DevExpress.XtraBars.BarButtonItem bbiSave;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu amAppMain;
        private DevExpress.XtraBars.BarButtonItem bbiExit;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar sbrStatus;
        private DevExpress.XtraBars.BarEditItem beiTransferImage;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraBars.BarStaticItem bsiHint;
        private DevExpress.XtraBars.BarStaticItem bsiCoords;
        private DevExpress.XtraBars.BarStaticItem bsiTransfer;
        private DevExpress.XtraBars.PopupControlContainer mrufPopupControlContainer;
        private DevExpress.XtraEditors.LabelControl mrufHeader;
        private DevExpress.XtraEditors.PanelControl mrufPanel;
        private System.Windows.Forms.ImageList ilImages32;
        private System.Windows.Forms.ImageList ilImages16;
        private DevExpress.XtraBars.BarButtonItem bbiAbout;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private DevExpress.XtraBars.BarButtonItem bbiGetConfig;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraBars.BarEditItem barEditItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riComPortCombo;
        private DevExpress.XtraBars.BarButtonItem bbiGetEventLog;
        private DevExpress.XtraBars.BarButtonItem bbiGetFireLog;
        private DevExpress.XtraBars.BarButtonItem bbiOpen;
        private DevExpress.XtraNavBar.NavBarControl navBar;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarItem nbiConfig;
        private DevExpress.XtraNavBar.NavBarItem nbiEventLog;
        private DevExpress.XtraNavBar.NavBarItem nbiFireLog;
        private DevExpress.XtraBars.BarButtonItem bbiPrintConfig;
        private DevExpress.XtraBars.BarButtonItem bbiPrintEventLog;
        private DevExpress.XtraBars.BarButtonItem bbiPrintFireLog;
        private DevExpress.XtraBars.PopupMenu pmePrint;
        private DevExpress.XtraBars.BarSubItem bbiPrint;
        private DevExpress.XtraBars.PopupMenu pmeSaveAs;
        private System.Windows.Forms.Label lblTitle;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bgvConfig;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTLSetting;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bgvLog;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colEntryNo;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colDate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTime;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOrigin;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCircuit;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCondition;
    private DevExpress.XtraBars.BarButtonItem bbiCancelTransfer;
    private DevExpress.XtraBars.BarButtonItem bbiSaveAsGasFile;
    private DevExpress.XtraBars.BarButtonItem bbiSaveAsPDFFile;
    private DevExpress.XtraBars.BarButtonItem bbiSaveAsXLSFile;
    private DevExpress.XtraBars.BarSubItem bbiSaveAs;
  }
}
