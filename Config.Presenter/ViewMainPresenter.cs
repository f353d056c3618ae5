/*
 * Presents the main window of a panel configuration tool. Ribbon and menu items are bound to named
 * commands: their execute handlers load, save, export, print or fetch data, and their update
 * handlers turn them on or off from shared state. The document is a site object that is read from
 * and written to a gzip-compressed XML file, or filled over USB by transfer objects that report
 * back through progress and completion callbacks. To show a configuration, the first configuration
 * of the first node is flattened into a DataSet of one top table and eleven detail tables, and a
 * master-detail grid is built over it. The fields site, db, filename, changes_made_since_save and
 * transferring_data are shared by all of these paths, and Initialise sets up resources, registry,
 * commands, print grids and comms before the first file is loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;
using System.IO;
using System.Reflection;
using config.CommandManagement;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using System.Xml.Serialization;
using Communications;
using Config.Services;
using Config.Domain;
using Config.TransferObjects;
using System.Data;
using System.Text.RegularExpressions;
using System.Resources;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using System.Collections;

namespace Config.Presenter
{
    /// <summary>
    /// Presenter for the main window: turns ribbon commands into file, USB transfer, grid and print
    /// actions, and holds the loaded site and the DataSet built from its first configuration.
    /// </summary>
    public class ViewMainPresenter
    {
        /// <summary>
        /// Positions of the tables in db. CreateConfigSchema adds the tables in this order. The
        /// Populate methods, the relation names and the RSI view lookups all index db.Tables and
        /// TABLE_NAME_RESOURCE_STR with these values, so a new table needs a value here, a name key
        /// at the same index, and its own schema and populate code.
        /// </summary>
        private enum CfgTables
        {
            /// <summary>
            /// The top table holds one row per detail table, whose Id equals that table's value
            /// below. Each detail row stores the same value in TLId, and that is how the grid nests
            /// a table's rows under its title row.
            /// </summary>
            tblTOP=0,
            tblDET_ZONE = 1,
            tblSDR_CIRCUIT = 2,
            tblPATTERNS = 3,
            tblEXTINGUISHING = 4,
            tblRELEASE_SETUP = 5,
            tblGENERAL = 6,
            tblPASSCODES = 7,
            tblDAY_SAVING = 8,
            tblPANEL_INPUTS = 9,
            tblOUTPUTS = 10,
            tblRSI = 11
        }

        /// <summary>
        /// Resource keys of the table titles, indexed by CfgTables. The translated text is used
        /// both as the top row's Setting text and as the DataRelation name. CustomizeConfigGrid,
        /// OnViewConfig and Print find the RSI level node by that text. Two tables that translate
        /// to the same text would give duplicate relation names, which a DataSet rejects.
        /// </summary>
        private readonly string[] TABLE_NAME_RESOURCE_STR =
        {
                       "Str_Top",
                       "Str_Detection_Zone_Settings",
                       "Str_Individual_Sounder_Circuit_Settings",
                       "Str_Alarm_Pulsing_Patterns",
                       "Str_Extinguishing_General_Settings",
                       "Str_Automatic_Release_Settings",
                       "Str_General_Settings",
                       "Str_Passcodes",
                       "Str_Daylight_Saving_Settings",
                       "Str_Programmable_Panel_Inputs",
                       "Str_Programmable_Panel_Outputs",
                       "Str_Remote_Status_Indicator_Settings"
        };

        /// <summary>
        /// Resource keys for an input's Action value, used as an index: Action 2 shows
        /// Str_Silence_Alarms. Lookups clamp the index to the last entry, so Str_Invalid must stay
        /// last, and a new action must go before it at the position equal to its value.
        /// </summary>
        private readonly string[] IN_ACTION_RESOURCE_STR =
        {
                       "Str_Not_In_Use",
                       "Str_Sound_Alarms",
                       "Str_Silence_Alarms",
                       "Str_Reset",
                       "Str_External_Fault",
                       "Str_Manual_Trigger",
                       "Str_Pressure_Warning",
                       "Str_Valve_Monitor",
                       "Str_Mode_Select",
                       "Str_Hold",
                       "Str_Abort",
                       "Str_Level_2_Access",
                       "Str_Start_Extract",
                       "Str_Keep_Extract_On",
                       "Str_Disable_Gas",
                       "Str_Disable_All_Zones",
                       "Str_Disable_Auto_Zones",
                       "Str_Invalid"
        };

        /// <summary>
        /// Resource keys for an output's Style value, indexed the same way as the input table. A
        /// Style of 4 shows Str_General_Fire, and any value of 24 or more lands on the final
        /// Str_Invalid entry.
        /// </summary>
        private readonly string[] OUT_STYLE_RESOURCE_STR =
        {
                       "Str_Not_In_Use",
                       "Str_Follow_Sounder_1",
                       "Str_Follow_Sounder_2",
                       "Str_Follow_Sounder_3",
                       "Str_General_Fire",
                       "Str_General_Fault",
                       "Str_Stage_1",
                       "Str_Stage_2",
                       "Str_Released",
                       "Str_On_Hold",
                       "Str_Aborted",
                       "Str_Manual_Mode",
                       "Str_Valve_Closed",
                       "Str_Reset",
                       "Str_Zone_1_Or_Stage_2",
                       "Str_Zone_2_Or_Stage_2",
                       "Str_Zone_3_Or_Stage_2",
                       "Str_Extract",
                       "Str_Test_Mode",
                       "Str_Supervisory",
                       "Str_Disablement",
                       "Str_Warning",
                       "Str_Fire_Or_Manual_Trigger",
                       "Str_Manual_Trigger",
                       "Str_Invalid"
         };

        /// <summary>
        /// Resource keys for sounder mode values. The order follows the value, not the name: 1
        /// shows Str_Pulse_2 and 4 shows Str_Pulse_1. Values of 5 or more are clamped to
        /// Str_Invalid by the Math.Min calls in PopulateSdrCircuitSettingsTable.
        /// </summary>
        private readonly string[] SDR_MODE_RESOURCE_STR =
        {
                       "Str_Off",
                       "Str_Pulse_2",
                       "Str_On",
                       "Str_Hold",
                       "Str_Pulse_1",
                       "Str_Invalid"
         };

        /// <summary>
        /// Resource keys for the extinguishing HoldMode value, 0 to 2. PopulateExtinguishingTable
        /// clamps 3 and above to Str_Invalid.
        /// </summary>
        private readonly string[] HOLD_TIME_RESOURCE_STR =
        {
                       "Str_Restart_Count",
                       "Str_Suspend_Count",
                       "Str_Continue_Count",
                       "Str_Invalid"
         };

        /// <summary>
        /// Day names for the daylight saving rows. PopulateDaySavingTable subtracts 1 from the
        /// stored day, so a stored 1 is Monday and 7 is Sunday. This table has no invalid entry, so
        /// the clamp falls on Sunday.
        /// </summary>
        private readonly string[] DAYS_STR =
        {
                       "Str_Monday",
                       "Str_Tuesday",
                       "Str_Wednesday",
                       "Str_Thursday",
                       "Str_Friday",
                       "Str_Saturday",
                       "Str_Sunday"
         };

        /// <summary>
        /// Month names, indexed by the stored month minus 1 in the same way: 1 is January and 12 is
        /// December, and values out of range clamp to December.
        /// </summary>
        private readonly string[] MONTHS_STR =
{
                       "Str_January",
                       "Str_February",
                       "Str_March",
                       "Str_April",
                       "Str_May",
                       "Str_June",
                       "Str_July",
                       "Str_August",
                       "Str_September",
                       "Str_October",
                       "Str_November",
                       "Str_December"
         };

        /// <summary>
        /// Week-of-month order names. Unlike days and months, the stored order value is used
        /// without subtracting 1, so 0 is First and 4 is Last, and 5 and above show Str_Invalid.
        /// </summary>
        private readonly string[] ORDER_STR =
        {
                       "Str_First",
                       "Str_Second",
                       "Str_Third",
                       "Str_Fourth",
                       "Str_Last",
                       "Str_Invalid"
        };

        /// <summary>
        /// This fixed level 3 passcode is sent with every config and log transfer.
        /// </summary>
        private const UInt32 DEF_L3_CODE = 7654;

        /// <summary>
        /// Items that Print can output. Each value indexes print_grids, print_views and the header
        /// handler array in Print, and MAX_PRINT_ITEMS sizes those arrays. It must stay last, and
        /// the other values must stay 0, 1 and 2.
        /// </summary>
        private enum PrintItem
        {
            prnCONFIG=0,
            prnEVENT_LOG,
            prnFIRE_LOG,
            MAX_PRINT_ITEMS
        }

        /// <summary>
        /// Where Print sends the composite document: the print dialog, or an export file named
        /// after the current .gas file with its extension changed.
        /// </summary>
        private enum PrintDestination
        {
            prdPRINTER,
            prdPDF_FILE,
            prdXLS_FILE
        }

        /// <summary>
        /// Wraps the application's registry key, which InitialiseWithRegistrySettings creates, and
        /// is handed to the MRU list.
        /// </summary>
        private RegistryServices registry;
        /// <summary>
        /// Recently used file paths. LoadFile and SaveFile insert into it after a successful read
        /// or write, and UpdateMrufList turns its items into menu labels.
        /// </summary>
        private MrufList mru_files;
        /// <summary>
        /// The window being presented. Every handler reads its controls and command items through
        /// this interface.
        /// </summary>
        private IViewMain view;
        /// <summary>
        /// Holds every named command. Handlers look commands up by the string names given in
        /// InitAndBindMainMenuAndToolbars.
        /// </summary>
        private config.CommandManagement.CommandManager cmd_mgr;
        /// <summary>
        /// The USB channel handed to transfer objects. CommsIsPossible replaces it on each request,
        /// so it can be null between transfers.
        /// </summary>
        private ICommunicationChannelSpecification comms_channel;
        /// <summary>
        /// True once a transfer has added data that has not yet been written to a .gas file.
        /// LoadFile and a .gas save clear it. It drives the save prompt and whether the Save
        /// command is on.
        /// </summary>
        private bool changes_made_since_save;
        /// <summary>
        /// One-shot timer that hides the status bar transfer label and progress bar after a final
        /// transfer state has been shown.
        /// </summary>
        private System.Windows.Forms.Timer tmr_hide_transfer_progress;
        /// <summary>
        /// Path of the current document, or the localized new-file text for a document that has
        /// never been saved. SaveFile compares against that text to decide whether to ask for a
        /// name.
        /// </summary>
        private string filename;
        /// <summary>
        /// The whole document. Transfers write into Nodes[0], and the config code reads the first
        /// configuration of that node.
        /// </summary>
        private ExSiteTO site;
        /// <summary>
        /// The DataSet behind the configuration grid. CreateConfigSchema and PopulateConfigDB
        /// rebuild it from site each time the config view is shown, and Print reuses it for the
        /// configuration printout.
        /// </summary>
        private DataSet db;
        /// <summary>
        /// Hidden grids, one per PrintItem. Print fills them and hands them to printable links, so
        /// the on-screen grid stays bound as it is.
        /// </summary>
        private GridControl[] print_grids;
        /// <summary>
        /// Main view of each print grid, at the same index as print_grids.
        /// </summary>
        private BandedGridView[] print_views; 
        /// <summary>
        /// True from the start of a transfer until a completion, error or other final state clears
        /// it. The update handlers use it to turn off commands that would change the site or the
        /// file during a transfer, and OnCloseEvent refuses to close while it is set.
        /// </summary>
        private bool transferring_data;
        /// <summary>
        /// Set by OnCancelTransfer and passed on to the running transfer through the ref argument
        /// of the progress callbacks. The completion handlers reset it.
        /// </summary>
        private bool cancel_transfer;
        /// <summary>
        /// One delegate instance for DragObjectOver, so the same object can be removed and added
        /// again on every view.
        /// </summary>
        private DragObjectOverEventHandler drag_object_event_handler;
        private string copyright;
        private Version version;
        private string company;
        /// <summary>
        /// Optional locale inserted into the registry key path. A null value leaves it out.
        /// </summary>
        private string locale;
        /// <summary>
        /// Main string table for captions and messages. The managers below each hold the strings of
        /// one lookup table, keyed by the arrays above.
        /// </summary>
        private System.Resources.ResourceManager resource_manager;
        private System.Resources.ResourceManager table_name_str_resource;
        private System.Resources.ResourceManager in_action_str_resource;
        private System.Resources.ResourceManager out_style_str_resource;
        private System.Resources.ResourceManager sounder_mode_str_resource;
        private System.Resources.ResourceManager hold_time_str_resource;
        private System.Resources.ResourceManager day_str_resource;
        private System.Resources.ResourceManager month_str_resource;
        private System.Resources.ResourceManager order_str_resource;

        /// <summary>
        /// The about-box and registry values are stored before Initialise runs, because
        /// InitialiseWithRegistrySettings builds the registry key from company and locale.
        /// </summary>
        public ViewMainPresenter(IViewMain view, string[] args, string company, string locale, string copyright, Version version)
        {
            this.company = company;
            this.locale = locale;
            this.version = version;
            this.copyright = copyright;
            Initialise(view, args);
        }

        /// <summary>
        /// Returns true when the caller may go on: nothing has changed, the user chose No, or the
        /// user chose Yes and the save went ahead.
        /// </summary>
        private bool PromptAndSaveIfRequiredIsSuccessful()
        {
            bool save_was_successful = true;

            if (changes_made_since_save)
            {
                // Cancel or closing the box returns false, so the caller stops what it was doing.
                switch (MessageBox.Show(resource_manager.GetString("Str_Save_Changes_Before_Continuing"), view.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.No:
                        break;

                    case DialogResult.Yes:
                        // filename is the current document. For a document never saved it holds
                        // the new-file text, so SaveFile shows its dialog, and cancelling that
                        // dialog turns the answer into false as well.
                        save_was_successful = SaveFile(filename, "*.gas", GetApplicationTitle() + " File (*.gas)|*.gas|PDF File (*.pdf)|*.pdf|Microsoft Excel File (*.xls)|*.xls");
                        break;

                    default:
                        save_was_successful = false;
                        break;
                }
            }

            return save_was_successful;
        }

        /// <summary>
        /// The new-file text is passed in place of a path, and LoadFile treats it as a request for
        /// an empty site, not a file to read.
        /// </summary>
        private void OnNew(Command cmd)
        {
            if (PromptAndSaveIfRequiredIsSuccessful())
            {
                LoadFile(resource_manager.GetString("Str_New_File"));
            }
        }

        /// <summary>
        /// Picks what the grid shows after a load: the configuration if one exists, else a log,
        /// else nothing, with the grid hidden and the title blank.
        /// </summary>
        private void SelectDefaultGridView()
        {
            // Hiding first lets the Visible test below tell whether OnViewConfig showed the grid.
            // Without it, a grid left visible from the previous document would block the log
            // views.
            view.Grid.Hide();
            view.Title.Text = "";

            if (site != null && site.Nodes != null && site.Nodes.Count > 0)
            {
                if (site.Nodes[0].Configurations != null && site.Nodes[0].Configurations.Count > 0)
                    OnViewConfig(null);

                // The config view comes first. A log is shown only when no config made the grid
                // visible. The event log is chosen over the fire log.
                if (!view.Grid.Visible && site.Nodes[0].Logs != null && site.Nodes[0].Logs.Count > 0)
                {
                    // Event logs take precedence: the fire log is shown only when none of the logs
                    // present has the event log type.
                    if (site.Nodes[0].Logs.FindAll(logto => logto.LogType == (byte)LanneNia.Message.EXGetLogStatistics.TLogType.log_EVENTS).Count > 0)
                    {
                        OnViewEventLog(null);
                    }
                    else
                    {
                        OnViewFireLog(null);
                    }
                }
            }
        }

        /// <summary>
        /// Only the file name without folder or extension is shown, so "C:\Sites\site.gas" gives
        /// "site - " followed by the application name. For a new document the new-file text is
        /// shown as it is.
        /// </summary>
        private void UpdateCaption()
        {
            view.Text = Path.GetFileNameWithoutExtension(filename) + " - " + resource_manager.GetString("Str_App_Name");
        }

        private bool SiteHasMissingConfigData(ExSiteTO site)
        {
            bool missing_some_data = false;

            if (site != null)
            {
                foreach (ExNodeTO node in site.Nodes)
                {
                    foreach (ExConfigTO config in node.Configurations)
                    {
                        if (config.VersionRetrievedBy.Replace(config.VersionRetrievedBy[1],'.') == "1.0.0.0")
                        {
                            missing_some_data = true;
                            // The break leaves only the inner loop. The check after it then ends
                            // the outer loop as well.
                            break;
                        }
                    }

                    if (missing_some_data)
                        break;
                }
            }

            return missing_some_data;
        }

        /// <summary>
        /// Builds a new site, empty for the new-file text or read from a .gas file, and makes it
        /// current only when that works. A failure shows a message and returns false, and site,
        /// filename and the unsaved-changes flag keep their values.
        /// </summary>
        private bool LoadFile(string filename)
        {
            bool load_was_successful = true;
            ExSiteTO new_site = null;

            // The localized "new file" text acts as a marker value in place of a real path. A real
            // file with that exact name could not be opened by name.
            if (filename == resource_manager.GetString("Str_New_File"))
            {
                //create an empty site to fill in later
                new_site = new ExSiteTO();
                // A new site records this build as its creator and saver. SaveFile stamps
                // VersionSavedBy again on each write.
                new_site.ApplicationInfo.VersionCreatedIn = Application.ProductVersion;
                new_site.ApplicationInfo.VersionSavedBy = Application.ProductVersion;

                //create a node 
                new_site.Nodes.Add(new ExNodeTO((byte)ExNodeTO.TVirtualNodeAddresses.vnaAllNodes));
                // Transfers and views all work on Nodes[0], so the empty site starts with this one
                // node, which shares the site's id.
                new_site.Nodes[0].SiteId = new_site.SiteId;
            }
            else
            {
                // File.Exists is also false for a path that cannot be accessed, so that case is
                // reported as not found too.
                if (File.Exists(filename))
                {
                    try
                    {
                        // The FileStream is closed by hand. If deserialising throws, it stays open
                        // until it is collected.
                        FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        // A .gas file is the XML of the site, compressed with gzip. A file that is
                        // plain XML fails in the decompressor and reaches the catch below.
                        using (Stream decompressor = new GZipStream(fs, CompressionMode.Decompress))
                        {
                            // XmlSerializer maps the public members of the transfer objects by
                            // name, so renaming one changes which elements are read from existing
                            // files.
                            XmlSerializer deserialiser = new XmlSerializer(typeof(ExSiteTO));
                            new_site = (ExSiteTO)deserialiser.Deserialize(decompressor);
                        }
                        fs.Close();

                        //load the file name into the MRUF
                        mru_files.InsertItem(filename);
                        UpdateMrufList();

                        //massage some fields
                        if (new_site != null && new_site.Nodes != null)
                        {
                            // The loop walks every node's Logs and every log's Entries, so each of
                            // these must be non-null in the file.
                            foreach (ExNodeTO exnodeto in new_site.Nodes)
                            {
                                foreach (ExLogTO logto in exnodeto.Logs)
                                {
                                    foreach (ExLogEntryTO entryto in logto.Entries)
                                    {
                                        // Origin, Circuit and Condition are rebuilt from the raw
                                        // codes when a file is loaded, so the text follows this
                                        // build and not the saved text.
                                        entryto.Origin = ExLogEntry.BuildEventSourceString((ExLogEntry.TEventSource)entryto.CircuitNo);
                                        entryto.Circuit = ExLogEntry.BuildEventInputString((ExLogEntry.TEventSource)entryto.CircuitNo, entryto.Address);
                                        // Trailing spaces are removed from the state text, so the
                                        // Condition column holds only the words.
                                        entryto.Condition = ExLogEntry.BuildEventStateString((ExLogEntry.TVisibleState)entryto.State).TrimEnd();
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show(resource_manager.GetString("Str_File_Contains_Invalid_Data"), resource_manager.GetString("Str_Unable_To_Open_File"));
                        load_was_successful = false;
                    }
                }
                else
                {
                    MessageBox.Show(resource_manager.GetString("Str_File_Not_Found"), resource_manager.GetString("Str_Unable_To_Open_File"));
                    load_was_successful = false;
                }
            }

            // The site is swapped only on success, so a failed open keeps the current document.
            if (load_was_successful)
            {
                // site is set before SelectDefaultGridView, because the views and the DataSet are
                // built from it.
                site = new_site;
                this.filename = filename;
                UpdateCaption();
                // This rebuilds the DataSet and grid for the new site and replaces the previous
                // document's views.
                SelectDefaultGridView();
                // The flag is cleared after a successful load, so a document that was just opened
                // or created does not prompt for saving.
                changes_made_since_save = false;

                // This warns once per load that data from version 1.00 is incomplete. The config
                // tables then show "Unavailable".
                if (SiteHasMissingConfigData(new_site))
                {
                    MessageBox.Show(resource_manager.GetString("Str_File_Saved_In_Version_1_00"), resource_manager.GetString("Str_Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            return load_was_successful;
        }

        /// <summary>
        /// Cancelling either the save prompt or the dialog leaves the current document open.
        /// </summary>
        private void OnOpen(Command cmd)
        {
            if (PromptAndSaveIfRequiredIsSuccessful())
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = resource_manager.GetString("Str_Open_File") + " (*.gas)|*.gas";
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        // LoadFile reports its own errors, so its result is not needed here. On
                        // failure the old document stays.
                        LoadFile(ofd.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the document, or exports it, to the given path. For the new-file text it first
        /// asks for a name, and the extension picked decides between .gas data, PDF and Excel. It
        /// returns false only when that dialog is cancelled.
        /// </summary>
        private bool SaveFile(string filename, string default_extension, string filter)
        {
            bool save_was_successful = true;
            bool save_as_pdf = false;
            bool save_as_excel = false;

            // Save on an existing document skips the dialog and rewrites the same .gas path. Save
            // on a new document, and every Save As command, arrive here with the new-file text.
            if (filename == resource_manager.GetString("Str_New_File"))
            {
                using (SaveFileDialog sfd = new SaveFileDialog())
                {
                    sfd.Filter = filter;
                    sfd.OverwritePrompt = true;
                    sfd.DefaultExt = default_extension;
                    // If a Path call throws, the empty catch leaves the dialog with no suggested
                    // name, and the save goes on.
                    try
                    {
                        // This removes the extension for the dialog's default name.
                        // ChangeExtension with "" leaves the dot, and Substring removes it:
                        // "site.gas" gives "site".
                        if (Path.HasExtension(this.filename))
                        {
                            string with_dot = Path.ChangeExtension(this.filename, "");
                            sfd.FileName = with_dot.Substring(0, with_dot.Length - 1); 
                        }
                        else
                        {
                            // A name without an extension, such as the new-file text itself, is
                            // offered as it is.
                            sfd.FileName = this.filename;
                        }
                    }
                    catch
                    {
                    }
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        // The local filename keeps the name exactly as chosen and is the path the
                        // .gas branch writes to, while this.filename becomes its .gas form.
                        // Choosing "site.pdf" sets this.filename to "site.gas", and Print then
                        // exports to "site.pdf".
                        filename = sfd.FileName;
                        this.filename = filename;
                        // The extension picks the output format. A .pdf or .xls name is still
                        // stored as .gas, so the caption and later saves use the data file.
                        save_as_pdf = filename.EndsWith(".pdf");
                        save_as_excel = filename.EndsWith(".xls");
                        this.filename = Path.ChangeExtension(filename, ".gas");
                        // The caption follows the new .gas name, even for an export.
                        UpdateCaption();
                    }
                    else
                    {
                        save_was_successful = false;
                    }
                }
            }

            // Reached after a direct Save, or after the dialog returned OK.
            if (save_was_successful)
            {
                // A PDF or Excel export does not write the .gas data and does not clear
                // changes_made_since_save, so the document still counts as unsaved.
                if (save_as_pdf || save_as_excel)
                {
                    // All three items are asked for, and Print removes those whose view command is
                    // off, so an export holds only what the document contains. A new list is built
                    // here because Print changes the list it is given.
                    Print(new List<PrintItem> { PrintItem.prnCONFIG, PrintItem.prnEVENT_LOG, PrintItem.prnFIRE_LOG}, save_as_pdf ? PrintDestination.prdPDF_FILE : PrintDestination.prdXLS_FILE);
                }
                else
                {
                    // A PDF or Excel export does not write the .gas data and does not clear
                    // changes_made_since_save, so the document still counts as unsaved.
                    FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
                    // The saver version is stamped before serialising, so the file records the
                    // build that wrote it.
                    site.ApplicationInfo.VersionSavedBy = Application.ProductVersion;
                    // This mirrors LoadFile: the serialized XML goes through gzip, and disposing
                    // the compressor writes its last block.
                    using (Stream compressor = new GZipStream(fs, CompressionMode.Compress))
                    {
                        XmlSerializer serialiser = new XmlSerializer(typeof(ExSiteTO));
                        serialiser.Serialize(compressor, site);
                    }
                    fs.Close();

                    //load the file name into the MRUF
                    mru_files.InsertItem(filename);
                    UpdateMrufList();

                    // Only a .gas write clears the flag.
                    changes_made_since_save = false;
                }
            }

            return save_was_successful;
        }

        /// <summary>
        /// Title of the entry assembly, or an empty string when it has no title attribute. It is
        /// used in the save filters and in the registry key path.
        /// </summary>
        private string GetApplicationTitle()
        {
            object[] attrs = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attrs.Length == 0)
                return "";
            else
                return ((AssemblyTitleAttribute)attrs[0]).Title;
        }

        /// <summary>
        /// Saves to the current filename. For a new document that is the new-file text, so the save
        /// dialog appears.
        /// </summary>
        private void OnSave(Command cmd)
        {
            SaveFile(filename, "*.gas", GetApplicationTitle() + " File (*.gas)|*.gas|PDF File (*.pdf)|*.pdf|Microsoft Excel File (*.xls)|*.xls");
        }

        private void OnSaveAs(Command cmd)
        {
            // The application menu is closed first, so it is not left open behind the save dialog.
            view.ApplicationMenu.HidePopup();
            SaveFile(resource_manager.GetString("Str_New_File"), "*.gas", GetApplicationTitle() + " File (*.gas)|*.gas|PDF File (*.pdf)|*.pdf|Microsoft Excel File (*.xls)|*.xls");
        }

        /// <summary>
        /// Each Save As variant offers a single file type, and the chosen name's extension still
        /// decides what SaveFile writes.
        /// </summary>
        private void OnSaveAsGas(Command cmd)
        {
            SaveFile(resource_manager.GetString("Str_New_File"), "*.gas", GetApplicationTitle() + " File (*.gas)|*.gas");
        }

        /// <summary>
        /// A name ending in .pdf makes SaveFile export a PDF, and no .gas data is written.
        /// </summary>
        private void OnSaveAsPDF(Command cmd)
        {
            SaveFile(resource_manager.GetString("Str_New_File"), "*.pdf", "PDF File (*.pdf)|*.pdf");
        }

        private void OnSaveAsXLS(Command cmd)
        {
            SaveFile(resource_manager.GetString("Str_New_File"), "*.xls", "Microsoft Excel File (*.xls)|*.xls");
        }

        /// <summary>
        /// Closing the window raises FormClosing, which reaches OnCloseEvent, so Exit goes through
        /// the same transfer check and save prompt as the close box.
        /// </summary>
        private void OnExit(Command cmd)
        {
            view.Close();
        }

        private void OnAbout(Command cmd)
        {
            MessageBox.Show(company + " " + Application.ProductName + " " + version + "\n\n" + copyright, resource_manager.GetString("Str_About"), MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Bound to the form's FormClosing event. cmd.Value carries the event arguments, and
        /// setting Cancel keeps the window open. During a transfer the close is refused outright,
        /// without the save prompt.
        /// </summary>
        private void OnCloseEvent(Command cmd)
        {
            if (transferring_data)
            {
                MessageBox.Show(resource_manager.GetString("Str_Wait_For_Comms_To_Finish_Before_Exit"));
                ((FormClosingEventArgs)cmd.Value).Cancel = true;
            }
            else
            {
                if (!PromptAndSaveIfRequiredIsSuccessful())
                {
                    ((FormClosingEventArgs)cmd.Value).Cancel = true;
                }
            }
        }

        /// <summary>
        /// cmd.Value is turned into the path to open. Convert.ToString gives an empty string for
        /// null, which LoadFile reports as file not found.
        /// </summary>
        private void OnMRUFile(Command cmd)
        {
            view.ApplicationMenu.HidePopup();
            if (PromptAndSaveIfRequiredIsSuccessful())
            {
                LoadFile(Convert.ToString(cmd.Value));
            }
        }

        /// <summary>
        /// Shows the label and bar at once. They stay up until a final state starts the hide timer
        /// or the default case hides them.
        /// </summary>
        private void ShowTransferProgress(int progress_percentage, string caption)
        {
            view.GetlblTransfer.Caption = caption;
            view.GetpbrTransfer.EditValue = progress_percentage;
            view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// The transfer object calls this handler. Setting the ref flag is the only way a cancel
        /// from the UI reaches it.
        /// </summary>
        private void OnCommsProgressUpdate(object sender, int progress_percentage, TransferConfig.CommsState state, TransferConfig.ConfigTransferStage transfer_stage, ref bool cancel_transfer)
        {
            // The ref flag is only ever set to true here, and a false value from the transfer is
            // left alone. One cancel request therefore keeps applying to every later callback
            // until a completion handler resets the field.
            if (this.cancel_transfer)
                cancel_transfer = true;

            // Progress states keep the bar moving. Each final state puts a message in the label,
            // hides the bar and starts the timer, which hides the label after one interval.
            switch (state)
            {
                // Several working states share one progress label.
                case TransferConfig.CommsState.cs_SEND_MESSAGE: case TransferConfig.CommsState.cs_WAITING_FOR_RESPONSE: case TransferConfig.CommsState.cs_RECEIVED_MESSAGE:
                    ShowTransferProgress(progress_percentage, resource_manager.GetString("Str_Transferring_Config"));
                    break;

                // A cancel leaves transferring_data set. Only OnRetrieveConfigFinished clears it,
                // so commands stay off until that call.
                case TransferConfig.CommsState.cs_CANCELLED:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Transfer_Cancelled");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    tmr_hide_transfer_progress.Start();
                    break;

                // The unsupported product and version states do not clear transferring_data in
                // this handler.
                case TransferConfig.CommsState.cs_UNSUPPORTED_PRODUCT:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Unsupported_Product");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    tmr_hide_transfer_progress.Start();
                    break;

                case TransferConfig.CommsState.cs_UNSUPPORTED_VERSION:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Unsupported_Panel_Software_Version");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    tmr_hide_transfer_progress.Start();
                    break;

                // Both this case and OnRetrieveConfigFinished clear transferring_data, so the
                // commands come back whichever runs first.
                case TransferConfig.CommsState.cs_FINISHED:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Config_Transferred");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    transferring_data = false;
                    tmr_hide_transfer_progress.Start();
                    break;

                // A rejected message is reported to the user as a wrong passcode.
                case TransferConfig.CommsState.cs_ERROR_BAD_MSG:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Wrong_Passcode");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    transferring_data = false;
                    tmr_hide_transfer_progress.Start();
                    break;

                // No reply from the panel ends the transfer state, so the commands come back on.
                case TransferConfig.CommsState.cs_ERROR_NO_RESPONSE:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Unable_To_Communicate_With_Panel");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    transferring_data = false;
                    tmr_hide_transfer_progress.Start();
                    break;

                // Any other state hides the bar at once, and the cleanup timer is not started.
                default:
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    transferring_data = false;
                    break;
            }
        }

        /// <summary>
        /// The same state mapping as OnCommsProgressUpdate, with log texts in place of config texts
        /// and the same one-way copy of the cancel flag.
        /// </summary>
        private void OnCommsProgressLogUpdate(object sender, int progress_percentage, TransferLog.CommsState state, TransferLog.LogTransferStage transfer_stage, ref bool cancel_transfer)
        {
            if (this.cancel_transfer)
                cancel_transfer = true;

            switch (state)
            {
                case TransferLog.CommsState.cs_SEND_MESSAGE:
                case TransferLog.CommsState.cs_WAITING_FOR_RESPONSE:
                case TransferLog.CommsState.cs_RECEIVED_MESSAGE:
                    ShowTransferProgress(progress_percentage, resource_manager.GetString("Str_Transferring_Log"));
                    break;

                case TransferLog.CommsState.cs_UNSUPPORTED_PRODUCT:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Unsupported_Product");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    tmr_hide_transfer_progress.Start();
                    break;

                case TransferLog.CommsState.cs_UNSUPPORTED_VERSION:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Unsupported_Panel_Software_Version");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    tmr_hide_transfer_progress.Start();
                    break;

                case TransferLog.CommsState.cs_CANCELLED:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Transfer_Cancelled");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    tmr_hide_transfer_progress.Start();
                    break;

                // Here transferring_data is not cleared. OnRetrieveLogCompleted is left to clear
                // it.
                case TransferLog.CommsState.cs_FINISHED:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Log_Transferred");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    tmr_hide_transfer_progress.Start();
                    break;

                case TransferLog.CommsState.cs_ERROR_BAD_MSG:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Wrong_Passcode");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    transferring_data = false;
                    tmr_hide_transfer_progress.Start();
                    break;

                case TransferLog.CommsState.cs_ERROR_NO_RESPONSE:
                    view.GetlblTransfer.Caption = resource_manager.GetString("Str_Unable_To_Communicate_With_Panel");
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    transferring_data = false;
                    tmr_hide_transfer_progress.Start();
                    break;

                default:
                    view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    transferring_data = false;
                    break;
            }
        }

        private bool CommsIsPossible()
        {
            // The USB channel is found again on each request, so a panel plugged in after start-up
            // is picked up.
            comms_channel = CommunicationRouter.GetChannel("", TCommsChannel.ccUSB);
            // The field is overwritten even with null, so a channel found at start-up is not kept
            // once the USB link is gone.
            return comms_channel != null;
        }

        /// <summary>
        /// Completion callback of TransferConfig. A null config means nothing was retrieved, and
        /// only the flags are reset. Otherwise the document is marked unsaved and the config view
        /// is rebuilt from the site.
        /// </summary>
        private void OnRetrieveConfigFinished(object sender, ExConfigTO config)
        {
            transferring_data = false;
            cancel_transfer = false;

            if (config != null)
            {
                changes_made_since_save = true;
                // This is the field that SiteHasMissingConfigData tests when the tables are
                // filled.
                config.VersionRetrievedBy = Application.ProductVersion;
                OnViewConfig(null);
            }
        }

        /// <summary>
        /// Starts a configuration transfer into the first node. transferring_data is set before the
        /// transfer object is created, so the update handlers turn the other commands off while it
        /// runs.
        /// </summary>
        private void OnGetConfig(Command cmd)
        {
            if (CommsIsPossible())
            {
                transferring_data = true;
                // The transfer starts from its constructor and reports through the callbacks. The
                // new object is not kept. It writes into the first node's configuration list.
                new TransferConfig(DEF_L3_CODE, comms_channel, site.Nodes[0].Configurations, OnCommsProgressUpdate, OnRetrieveConfigFinished);
            }
            else
            {
                // Without a USB channel nothing is started, and the flag stays false.
                MessageBox.Show(resource_manager.GetString("Str_No_USB_Connection"));
            }
        }

        /// <summary>
        /// Completion callback of TransferLog. It resets both flags. For a log that arrived, it
        /// also marks the document unsaved and switches to the view that matches the log's type.
        /// </summary>
        private void OnRetrieveLogCompleted(object sender, ExLogTO new_log)
        {
            transferring_data = false;
            cancel_transfer = false;

            if (new_log != null)
            {
                changes_made_since_save = true;
                new_log.VersionRetrievedBy = Application.ProductVersion;
                if (new_log.LogType == (byte)LanneNia.Message.EXGetLogStatistics.TLogType.log_FIRES)
                {
                    OnViewFireLog(null);
                }
                else
                {
                    OnViewEventLog(null);
                }
            }
        }

        /// <summary>
        /// Starts an event log transfer into the first node's Logs list, with the same channel
        /// check and flag handling as OnGetConfig.
        /// </summary>
        private void OnGetEventLog(Command cmd)
        {
            if (CommsIsPossible())
            {
                transferring_data = true;
                // The new log is added to the first node's Logs list. OnRetrieveLogCompleted then
                // shows it by type: 1 is fire, anything else is event.
                new TransferLog(comms_channel, LanneNia.Message.EXGetLogStatistics.TLogType.log_EVENTS, DEF_L3_CODE, site.Nodes[0].Logs, OnCommsProgressLogUpdate, OnRetrieveLogCompleted);
            }
            else
            {
                MessageBox.Show(resource_manager.GetString("Str_No_USB_Connection"));
            }
        }

        /// <summary>
        /// The same as OnGetEventLog, but asks the panel for the fire log.
        /// </summary>
        private void OnGetFireLog(Command cmd)
        {
            if (CommsIsPossible())
            {
                transferring_data = true;
                new TransferLog(comms_channel, LanneNia.Message.EXGetLogStatistics.TLogType.log_FIRES, DEF_L3_CODE, site.Nodes[0].Logs, OnCommsProgressLogUpdate, OnRetrieveLogCompleted);
            }
            else
            {
                MessageBox.Show(resource_manager.GetString("Str_No_USB_Connection"));
            }
        }

        /// <summary>
        /// Hooked to every grid view by PreventGridViewDragging. Only column and band drags are
        /// checked; other drag objects pass through.
        /// </summary>
        private void GridViewDragObjectOver(object sender, DevExpress.XtraGrid.Views.Base.DragObjectOverEventArgs e)
        {
            if (e.DragObject is GridColumn || e.DragObject is BandedGridColumn || e.DragObject is GridBand)
            {
                // A negative index means a drop outside the headers, such as dragging a column off
                // to hide it. It is blocked so the layout stays fixed.
                if (e.DropInfo.Index < 0)
                    e.DropInfo.Valid = false;
            }
        }

        /// <summary>
        /// cmd is not read, so other methods call this with null. It needs
        /// site.Nodes[0].Configurations[0], the same condition UpdateViewConfig checks before it
        /// turns the command on.
        /// </summary>
        private void OnViewConfig(Command cmd)
        {
            view.Title.Text = resource_manager.GetString("Str_Configuration");
            // The data source is cleared before the views are rebuilt, so the grid does not bind
            // to columns that are being removed.
            view.Grid.DataSource = null;
            view.Grid.DataMember = null;
            // refresh_data is true, so every call rebuilds the DataSet from the site and recreates
            // the views to match its columns.
            InitialiseConfigPresentationDB(view.Grid, view.ConfigView,true);
            view.Grid.MainView = view.ConfigView;
            view.Grid.DataSource = db;
            // The grid is bound to the top table, so its rows are the table titles, and each
            // detail table appears when a title row is expanded through its relation.
            view.Grid.DataMember = db.Tables[0].TableName;

            // The views were just recreated, so the drag handler must be attached to them again.
            PreventGridViewDragging();
            ((BandedGridView)view.Grid.LevelTree.Nodes[table_name_str_resource.GetString(TABLE_NAME_RESOURCE_STR[(int)CfgTables.tblRSI])].LevelTemplate).BestFitColumns(); 

            // The grid is shown only if hidden, after binding, so it appears already filled.
            if (!view.Grid.Visible)
                view.Grid.Show();
        }

        /// <summary>
        /// On when the first node has at least one configuration. The config code relies on this
        /// same condition when it indexes Configurations[0].
        /// </summary>
        private void UpdateViewConfig(Command cmd)
        {
            bool configured = false;
            if (site != null && site.Nodes != null && site.Nodes.Count > 0 && site.Nodes[0].Configurations != null && site.Nodes[0].Configurations.Count > 0)
                configured = true;

            cmd.Enabled = configured;
        }

        /// <summary>
        /// Shows the first log with LogType below 1. If none is found, the grid keeps a null
        /// DataSource and shows the empty log view with its band caption unchanged.
        /// </summary>
        private void OnViewEventLog(Command cmd)
        {
            view.Grid.DataSource = null;
            view.Grid.DataMember = null; 
            view.Title.Text = resource_manager.GetString("Str_Event_Log");
            // The fire log view shares LogView, so it shows this text too once the event log has
            // been shown.
            view.LogView.GroupPanelText = resource_manager.GetString("Str_Group_Panel_Text");
            view.Grid.MainView = view.LogView;

            foreach (ExLogTO logto in site.Nodes[0].Logs)
            {
                // LogType 0 is the event log, and the first match is shown. OnViewFireLog uses
                // LogType above 0.
                if (logto.LogType < 1)
                {
                    view.Grid.DataSource = logto.Entries;
                    view.Grid.DataMember = null;
                    view.LogView.Bands[0].Caption = resource_manager.GetString("Str_Program") + " " + logto.Program + "   " + resource_manager.GetString("Str_Log_Retrieved") + " " + logto.Timestamp.ToString();
                    break;
                }
            }

            PreventGridViewDragging();

            if (!view.Grid.Visible)
                view.Grid.Show();
        }

        /// <summary>
        /// On when at least one log has the event log type. Print relies on this, because it takes
        /// the first such log without checking.
        /// </summary>
        private void UpdateViewEventLog(Command cmd)
        {
            bool configured = false;
            if (site != null && site.Nodes != null && site.Nodes.Count > 0 && site.Nodes[0].Logs != null)
            {
                if (site.Nodes[0].Logs.FindAll(logto => logto.LogType == (byte)LanneNia.Message.EXGetLogStatistics.TLogType.log_EVENTS).Count > 0)
                    configured = true;
            }
            cmd.Enabled = configured;
        }

        /// <summary>
        /// The same as OnViewEventLog, but it shows the first log with LogType above 0 and sets no
        /// group panel text.
        /// </summary>
        private void OnViewFireLog(Command cmd)
        {
            view.Grid.DataSource = null;
            view.Grid.DataMember = null; 
            view.Title.Text = resource_manager.GetString("Str_Fire_Log");
            view.Grid.MainView = view.LogView;
            foreach (ExLogTO logto in site.Nodes[0].Logs)
            {
                if (logto.LogType > 0)
                {
                    view.Grid.DataSource = logto.Entries;
                    view.Grid.DataMember = null; 
                    view.LogView.Bands[0].Caption = resource_manager.GetString("Str_Program") + " " + logto.Program + "   " + resource_manager.GetString("Str_Log_Retrieved") + " " + logto.Timestamp.ToString();
                    break;
                }
            }

            PreventGridViewDragging();

            if (!view.Grid.Visible)
                view.Grid.Show();
        }

        /// <summary>
        /// On when at least one fire log exists. Print relies on this when it takes the first one.
        /// </summary>
        private void UpdateViewFireLog(Command cmd)
        {
            bool configured = false;
            if (site != null && site.Nodes != null && site.Nodes.Count > 0 && site.Nodes[0].Logs != null)
            {
                if (site.Nodes[0].Logs.FindAll(logto => logto.LogType == (byte)LanneNia.Message.EXGetLogStatistics.TLogType.log_FIRES).Count > 0)
                    configured = true;
            }
            cmd.Enabled = configured;
        }

        /// <summary>
        /// Reads the Enabled values last set on the three view commands, so it follows their update
        /// handlers and does not check the site itself. It is off during a transfer.
        /// </summary>
        private void UpdatePrintAll(Command cmd)
        {
            cmd.Enabled = (view.GetViewConfig.Enabled || view.GetViewEventLog.Enabled || view.GetViewFireLog.Enabled) && !transferring_data;
        }

        /// <summary>
        /// Prints everything the document holds. Print drops the items whose view command is off.
        /// </summary>
        private void OnPrintAll(Command cmd)
        {
            view.ApplicationMenu.HidePopup();
            Print(new List<PrintItem> { PrintItem.prnCONFIG, PrintItem.prnEVENT_LOG, PrintItem.prnFIRE_LOG }, PrintDestination.prdPRINTER);
        }

        /// <summary>
        /// Each single-item print command takes the same Print path with a one-item list.
        /// </summary>
        private void OnPrintConfig(Command cmd)
        {
            Print(new List<PrintItem> { PrintItem.prnCONFIG }, PrintDestination.prdPRINTER);
        }

        private void UpdatePrintConfig(Command cmd)
        {
            cmd.Enabled = view.GetViewConfig.Enabled && !transferring_data;
        }

        private void OnPrintEventLog(Command cmd)
        {
            Print(new List<PrintItem> { PrintItem.prnEVENT_LOG }, PrintDestination.prdPRINTER);
        }
        private void UpdatePrintEventLog(Command cmd)
        {
            cmd.Enabled = view.GetViewEventLog.Enabled && !transferring_data;
        }

        private void OnPrintFireLog(Command cmd)
        {
            Print(new List<PrintItem> { PrintItem.prnFIRE_LOG }, PrintDestination.prdPRINTER);
        }

        private void UpdatePrintFireLog(Command cmd)
        {
            cmd.Enabled = view.GetViewFireLog.Enabled && !transferring_data;
        }

        /// <summary>
        /// Update handler for commands that change the document or start a transfer. They are off
        /// while a transfer runs.
        /// </summary>
        private void UpdateTransferVolatileCommand(Command cmd)
        {
            cmd.Enabled = !transferring_data;
        }

        /// <summary>
        /// Only raises the flag. The transfer sees it at its next progress callback, which copies
        /// it into the ref argument.
        /// </summary>
        private void OnCancelTransfer(Command cmd)
        {
            cancel_transfer = true;
        }

        /// <summary>
        /// Cancel is on only while a transfer runs.
        /// </summary>
        private void UpdateCancelTransfer(Command cmd)
        {
            cmd.Enabled = transferring_data;
        }

        /// <summary>
        /// Save needs unsaved changes, something to show and no running transfer, so a new empty
        /// document cannot be saved until data arrives.
        /// </summary>
        private void UpdateSaveHandler(Command cmd)
        {
            cmd.Enabled = !transferring_data && changes_made_since_save && (view.GetViewConfig.Enabled || view.GetViewEventLog.Enabled || view.GetViewFireLog.Enabled);
        }

        /// <summary>
        /// Save As does not need changes, so an unchanged document can still be written to a new
        /// name or exported.
        /// </summary>
        private void UpdateSaveAsHandler(Command cmd)
        {
            cmd.Enabled = !transferring_data && (view.GetViewConfig.Enabled || view.GetViewEventLog.Enabled || view.GetViewFireLog.Enabled);
        }

        /// <summary>
        /// Turns off the ribbon's right-click customization menu.
        /// </summary>
        private void RibbonControl_ShowCustomizationMenu(object sender, DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventArgs e)
        {
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Creates each command with a name, an execute handler and an update handler, then binds
        /// UI items to it as instances. Commands are looked up later by string name, so the names
        /// must match exactly.
        /// </summary>
        private void InitAndBindMainMenuAndToolbars()
        {
            cmd_mgr = new config.CommandManagement.CommandManager();
            cmd_mgr.Commands.Add(new Command("New", OnNew, UpdateTransferVolatileCommand));
            cmd_mgr.Commands["New"].CommandInstances.Add(view.GettsbNew);
            cmd_mgr.Commands.Add(new Command("Open", OnOpen, UpdateTransferVolatileCommand));
            cmd_mgr.Commands["Open"].CommandInstances.Add(view.GettsbOpen);
            cmd_mgr.Commands.Add(new Command("Save", OnSave, UpdateSaveHandler));
            cmd_mgr.Commands["Save"].CommandInstances.Add(view.GettsbSave);
            cmd_mgr.Commands.Add(new Command("SaveAs", OnSaveAs, UpdateSaveAsHandler));
            cmd_mgr.Commands["SaveAs"].CommandInstances.Add(view.GettmiSaveAs);
            cmd_mgr.Commands.Add(new Command("SaveAsGas", OnSaveAsGas, UpdateSaveAsHandler));
            cmd_mgr.Commands["SaveAsGas"].CommandInstances.Add(view.GettmiSaveAsGas);
            cmd_mgr.Commands.Add(new Command("SaveAsPDF", OnSaveAsPDF, UpdateSaveAsHandler));
            cmd_mgr.Commands["SaveAsPDF"].CommandInstances.Add(view.GettmiSaveAsPdf);
            cmd_mgr.Commands.Add(new Command("SaveAsXLS", OnSaveAsXLS, UpdateSaveAsHandler));
            cmd_mgr.Commands["SaveAsXLS"].CommandInstances.Add(view.GettmiSaveAsXls);
            // MRUFile starts with no instances. UpdateMrufList adds one label per recent file and
            // removes the old ones.
            cmd_mgr.Commands.Add(new Command("MRUFile", OnMRUFile, UpdateTransferVolatileCommand));
            cmd_mgr.Commands.Add(new Command("Exit", OnExit, null));
            cmd_mgr.Commands["Exit"].CommandInstances.Add(view.GettmiExit);
            cmd_mgr.Commands.Add(new Command("About", OnAbout, null));
            cmd_mgr.Commands["About"].CommandInstances.Add(view.GettmiAbout);
            // OnCloseEvent has no UI item. It is reached through the FormClosing binding below.
            cmd_mgr.Commands.Add(new Command("OnCloseEvent", OnCloseEvent, null));
            // This binds window closing to OnCloseEvent. cmd.Value then holds the
            // FormClosingEventArgs, which is cast to cancel the close.
            cmd_mgr.Commands["OnCloseEvent"].CreateEventHandler(view, view.GetType(), "FormClosing");

            // The three transfer commands share UpdateTransferVolatileCommand, so none of them can
            // start while another transfer is running.
            cmd_mgr.Commands.Add(new Command("GetConfig", OnGetConfig, UpdateTransferVolatileCommand));
            cmd_mgr.Commands["GetConfig"].CommandInstances.Add(view.GetbbiGetConfig);
            cmd_mgr.Commands.Add(new Command("GetEventLog", OnGetEventLog, UpdateTransferVolatileCommand));
            cmd_mgr.Commands["GetEventLog"].CommandInstances.Add(view.GetbbiGetEventLog);
            cmd_mgr.Commands.Add(new Command("GetFireLog", OnGetFireLog, UpdateTransferVolatileCommand));
            cmd_mgr.Commands["GetFireLog"].CommandInstances.Add(view.GetbbiGetFireLog);
            cmd_mgr.Commands.Add(new Command("ViewConfig", OnViewConfig, UpdateViewConfig));
            cmd_mgr.Commands["ViewConfig"].CommandInstances.Add(view.GetViewConfig);
            cmd_mgr.Commands.Add(new Command("ViewEventLog", OnViewEventLog, UpdateViewEventLog));
            cmd_mgr.Commands["ViewEventLog"].CommandInstances.Add(view.GetViewEventLog);
            cmd_mgr.Commands.Add(new Command("ViewFireLog", OnViewFireLog, UpdateViewFireLog));
            cmd_mgr.Commands["ViewFireLog"].CommandInstances.Add(view.GetViewFireLog);

            // The print commands follow the view commands' enabled state, as read in their update
            // handlers.
            cmd_mgr.Commands.Add(new Command("PrintAll", OnPrintAll, UpdatePrintAll));
            cmd_mgr.Commands["PrintAll"].CommandInstances.Add(view.GetPrintAll);
            cmd_mgr.Commands.Add(new Command("PrintConfig", OnPrintConfig, UpdatePrintConfig));
            cmd_mgr.Commands["PrintConfig"].CommandInstances.Add(view.GetPrintConfig);
            cmd_mgr.Commands.Add(new Command("PrintEventLog", OnPrintEventLog, UpdatePrintEventLog));
            cmd_mgr.Commands["PrintEventLog"].CommandInstances.Add(view.GetPrintEventLog);
            cmd_mgr.Commands.Add(new Command("PrintFireLog", OnPrintFireLog, UpdatePrintFireLog));
            cmd_mgr.Commands["PrintFireLog"].CommandInstances.Add(view.GetPrintFireLog);

            cmd_mgr.Commands.Add(new Command("CancelTransfer", OnCancelTransfer, UpdateCancelTransfer));
            cmd_mgr.Commands["CancelTransfer"].CommandInstances.Add(view.GetbbiCancelTransfer);

            view.RibbonControl.ShowCustomizationMenu += RibbonControl_ShowCustomizationMenu;

            // A single delegate is stored so PreventGridViewDragging can unsubscribe the same
            // instance before subscribing again.
            drag_object_event_handler = GridViewDragObjectOver;
        }

        /// <summary>
        /// Rebuilds the recent-file labels in the application menu from mru_files and binds them to
        /// the MRUFile command again.
        /// </summary>
        private void UpdateMrufList()
        {
            int files_loaded;
            FileInfo fi;
            AppMenuFileLabel lbl;
            List<string> items;

            // A copy is reversed, so mru_files itself keeps its order.
            items = new List<string>(mru_files.Items.ToArray());
            foreach (Control c in view.MrufPanel.Controls)
            {
                // Old labels are taken off the command first so the command does not point at
                // disposed controls.
                cmd_mgr.Commands["MRUFile"].CommandInstances.Remove(c);
            }
            // The panel is emptied before the new labels are added, so each rebuild shows only the
            // current list.
            view.MrufPanel.Controls.Clear();
            // MRU items are reversed because each label docks to the top, so the last one added
            // shows first. The accelerators count down so the top label gets &1.
            items.Reverse();
            // With three items a, b, c, the reversed list is c, b, a, labelled &3, &2, &1. a is
            // added last, so it sits at the top with &1.
            files_loaded = items.Count;

            foreach (string item in items)
            {
                lbl = new AppMenuFileLabel();
                fi = new FileInfo(item);
                view.MrufPanel.Controls.Add(lbl);
                // Tag holds the full path, while Text shows only the file name.
                lbl.Tag = item;
                lbl.Text = fi.Name;
                lbl.AutoHeight = true;
                lbl.Dock = System.Windows.Forms.DockStyle.Top;
                lbl.Caption = String.Format("&{0}", files_loaded);
                cmd_mgr.Commands["MRUFile"].CommandInstances.Add(lbl);
                files_loaded--;
            }
        }

        /// <summary>
        /// The timer is one-shot: the first tick stops it, so each Start shows the message for one
        /// interval.
        /// </summary>
        private void tmr_hide_transfer_progress_Tick(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Timer)sender).Stop();
            view.GetlblTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            view.GetpbrTransfer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        }

        /// <summary>
        /// Resets both transfer flags, tries to get a USB channel, and creates the hide timer in
        /// the stopped state. The progress handlers start it.
        /// </summary>
        private void InitialiseComms()
        {
            transferring_data = false;
            cancel_transfer = false;
            // A channel not found here has no effect on start-up, because CommsIsPossible fetches
            // the channel again before each transfer.
            if (comms_channel == null)
                comms_channel = CommunicationRouter.GetChannel("", TCommsChannel.ccUSB);

            tmr_hide_transfer_progress = new System.Windows.Forms.Timer();
            // The result message stays in the status bar for 1.5 seconds, then the tick handler
            // hides it.
            tmr_hide_transfer_progress.Interval = 1500;
            tmr_hide_transfer_progress.Enabled = false;
            tmr_hide_transfer_progress.Tick += tmr_hide_transfer_progress_Tick;
        }

        /// <summary>
        /// Builds an empty site with one node at the all-nodes address, the same shape LoadFile
        /// gives a new document.
        /// </summary>
        private void InitialiseTransferObjects()
        {
            site = new ExSiteTO();
            ExNodeTO node = new ExNodeTO((byte)ExNodeTO.TVirtualNodeAddresses.vnaAllNodes);
            node.SiteId = site.SiteId;
            site.Nodes.Add(node);
        }

        /// <summary>
        /// Finds, across the RSI units of the first configuration, the largest number of inputs and
        /// of outputs on any one unit. For two units with 3 inputs and 2 outputs, and 2 inputs and
        /// 4 outputs, it returns 3 and 4. With no units, both stay 0.
        /// </summary>
        private void GetMaxRSIIO(out int max_rsi_inputs, out int max_rsi_outputs)
        {
            List<ExPointTO> rsi_points;
            List<ExPointTO> rsi_io_points;
            List<ExInputTO> rsi_inputs = new List<ExInputTO>();
            List<ExOutputTO> rsi_outputs = new List<ExOutputTO>();

            max_rsi_inputs = 0;
            max_rsi_outputs = 0;

            foreach (ExRSIUnitTO rsi in site.Nodes[0].Configurations[0].RSIUnits)
            {
                // The lists are reused, so they are cleared to count each unit on its own.
                rsi_inputs.Clear();
                rsi_outputs.Clear();

                // The unit's own point is found by PointId. Its Address is then used to gather the
                // unit's I/O points.
                rsi_points = site.Nodes[0].Configurations[0].Points.FindAll(pointto => pointto.PointId == rsi.PointId);
                // An RSI and its I/O points share an Address. The RSI itself is at SubAddress 0,
                // so SubAddress > 0 picks out only its inputs and outputs. This throws if an RSI
                // unit has no matching point, because rsi_points[0] is read without a check.
                rsi_io_points = site.Nodes[0].Configurations[0].Points.FindAll(pointto => pointto.Address == rsi_points[0].Address && pointto.SubAddress > 0);

                foreach (ExPointTO pointto in rsi_io_points)
                {
                    // A point counts as an input only when an input is linked to it by PointId.
                    // Points with no link add nothing.
                    ExInputTO rsi_input = site.Nodes[0].Configurations[0].Inputs.Find(inputto => inputto.PointId == pointto.PointId);
                    if (rsi_input != null)
                        rsi_inputs.Add(rsi_input);
                }

                foreach (ExPointTO pointto in rsi_io_points)
                {
                    ExOutputTO rsi_output = site.Nodes[0].Configurations[0].Outputs.Find(inputto => inputto.PointId == pointto.PointId);
                    if (rsi_output != null)
                        rsi_outputs.Add(rsi_output);
                }

                // The schema needs as many columns as the RSI with the most inputs or outputs.
                // Units with fewer leave those cells empty.
                max_rsi_inputs = Math.Max(max_rsi_inputs, rsi_inputs.Count);
                max_rsi_outputs = Math.Max(max_rsi_outputs, rsi_outputs.Count);
            }
        }

        /// <summary>
        /// Builds the empty DataSet: the top table with one title row per detail table, the detail
        /// tables with their key columns, each table's display columns, and one relation per detail
        /// table. The RSI columns depend on the maxima from GetMaxRSIIO.
        /// </summary>
        private void CreateConfigSchema(int max_rsi_inputs, int max_rsi_outputs)
        {
            //set up tables
            if (db != null)
                db.Dispose();

            // The old DataSet was disposed above. Callers unbind the grid before this, as
            // OnViewConfig and Print do.
            db = new DataSet();
            // Only the top table is given a name here, and the grids bind to it through
            // db.Tables[0].TableName.
            db.Tables.Add("tblTop");
            // Every table added below is indexed by its position, so table i must match CfgTables
            // value i and TABLE_NAME_RESOURCE_STR[i].
            int tableno = db.Tables.Count - 1;
            db.Tables[tableno].Columns.Add("Id", typeof(Int32));
            db.Tables[tableno].Columns.Add("Setting", typeof(String));
            // tableno is 0 here, so this is the top table's Id column.
            db.Tables[tableno].PrimaryKey = new DataColumn[] { db.Tables[0].Columns[0] };

            // Index 0 is skipped because it is the top table itself. Each pass adds one row to the
            // top table and one detail table, giving 12 tables for 12 names.
            for (int i = 1; i < TABLE_NAME_RESOURCE_STR.Length; i++)
            {
                // Top row i holds Id i and the title of table i. The relation later links it to
                // the rows whose TLId is i.
                DataRow row = db.Tables[tableno].NewRow();
                row["Id"] = i;
                row["Setting"] = table_name_str_resource.GetString(TABLE_NAME_RESOURCE_STR[i]);
                db.Tables[tableno].Rows.Add(row);
                // This table is added with an empty name, so the loop reaches it by index and
                // never by name.
                db.Tables.Add("");
                // Every detail table starts with Id and TLId, which is why the grid builders skip
                // columns 0 and 1.
                db.Tables[i].Columns.Add("Id", typeof(Int32));
                db.Tables[i].Columns.Add("TLId", typeof(Int32));
                // Id is the key of each detail table. TLId points back at the Id of the top table
                // row that lists it.
                db.Tables[i].PrimaryKey = new DataColumn[] { db.Tables[i].Columns[0] };
            }

            //Add columns to each table.
            //Detection Zone Settings
            tableno = (int)CfgTables.tblDET_ZONE;
            // Columns.Add with only a name makes a string column, so every display column below
            // holds text.
            DataColumn column = db.Tables[tableno].Columns.Add("Setting");
            column.Caption = resource_manager.GetString("Str_Setting");
                
            // Columns are named from zone numbers, so two zones with the same number would make
            // Columns.Add throw a duplicate name error. PopulateZoneSettingsTable and
            // PopulateAutoReleaseSetup write cells by these same names.
            List<ExZoneTO> zones = site.Nodes[0].Configurations[0].Zones;
            foreach (ExZoneTO zoneto in zones)
            {
                column = db.Tables[tableno].Columns.Add("Zone" + zoneto.Number.ToString());
                column.Caption = resource_manager.GetString("Str_Zone") + " " + zoneto.Number.ToString();
            }

            column = db.Tables[tableno].Columns.Add("Notes");
            column.Caption = resource_manager.GetString("Str_Notes");

            //Individual Sounder Settings
            tableno = (int)CfgTables.tblSDR_CIRCUIT;
            column = db.Tables[tableno].Columns.Add("Setting");
            column.Caption = resource_manager.GetString("Str_Setting");

            // Sounder columns are numbered by their position in the list, from 1, not by a number
            // stored on the sounder.
            for (int i = 1; i <= site.Nodes[0].Configurations[0].Sounders.Count; i++)
            {
                column = db.Tables[tableno].Columns.Add("Sounder" + i.ToString());
                // Sounders 1 and 2 get the fire alarm caption, and every later one the gas alarm
                // caption. With four sounders, 1 and 2 are fire and 3 and 4 are gas.
                if (i < 3)
                    column.Caption = resource_manager.GetString("Str_Sounder") + " " + i.ToString() + " " + resource_manager.GetString("Str_Bracket_Fire_Alarm");
                else
                    column.Caption = resource_manager.GetString("Str_Sounder") + " " + i.ToString() + " " + resource_manager.GetString("Str_Bracket_Gas_Alarm");
            }

            column = db.Tables[tableno].Columns.Add("Notes");
            column.Caption = resource_manager.GetString("Str_Notes");

            //Alarm Pulsing Patterns
            tableno = (int)CfgTables.tblPATTERNS;
            // One column per duration. PopulatePatternsTable writes a single row.
            column = db.Tables[tableno].Columns.Add("Pulse1OnTime");
            column.Caption = resource_manager.GetString("Str_Pulse1_On_Time");
            column = db.Tables[tableno].Columns.Add("Pulse1OffTime");
            column.Caption = resource_manager.GetString("Str_Pulse1_Off_Time");
            column = db.Tables[tableno].Columns.Add("Pulse2OnTime");
            column.Caption = resource_manager.GetString("Str_Pulse2_On_Time");
            column = db.Tables[tableno].Columns.Add("Pulse2OffTime");
            column.Caption = resource_manager.GetString("Str_Pulse2_Off_Time");
            column = db.Tables[tableno].Columns.Add("ReleaseOnHoldOnTime");
            column.Caption = resource_manager.GetString("Str_Release_On_Hold_On_Time");
            column = db.Tables[tableno].Columns.Add("ReleaseOnHoldOffTime");
            column.Caption = resource_manager.GetString("Str_Release_On_Hold_Off_Time");
             
            //Extinguishing General Settings
            tableno = (int)CfgTables.tblEXTINGUISHING;
            // The extinguishing, general, passcode and daylight saving tables share this
            // three-column layout of parameter, setting and notes.
            column = db.Tables[tableno].Columns.Add("Parameter");
            column.Caption = resource_manager.GetString("Str_Parameter");
            column = db.Tables[tableno].Columns.Add("Setting");
            column.Caption = resource_manager.GetString("Str_Setting");
            column = db.Tables[tableno].Columns.Add("Notes");
            column.Caption = resource_manager.GetString("Str_Notes");

            //Automatic Release Settings
            tableno = (int)CfgTables.tblRELEASE_SETUP;
            column = db.Tables[tableno].Columns.Add("Parameter");
            column.Caption = resource_manager.GetString("Str_Parameter");

            foreach (ExZoneTO zoneto in zones)
            {
                column = db.Tables[tableno].Columns.Add("Zone" + zoneto.Number.ToString());
                column.Caption = resource_manager.GetString("Str_Zone") + " " + zoneto.Number.ToString();
            }

            column = db.Tables[tableno].Columns.Add("Notes");
            column.Caption = resource_manager.GetString("Str_Notes");

            //General Settings
            tableno = (int)CfgTables.tblGENERAL;
            column = db.Tables[tableno].Columns.Add("Parameter");
            column.Caption = resource_manager.GetString("Str_Parameter");
            column = db.Tables[tableno].Columns.Add("Setting");
            column.Caption = resource_manager.GetString("Str_Setting");
            column = db.Tables[tableno].Columns.Add("Notes");
            column.Caption = resource_manager.GetString("Str_Notes");

            //Passcode Settings
            tableno = (int)CfgTables.tblPASSCODES;
            column = db.Tables[tableno].Columns.Add("Parameter");
            column.Caption = resource_manager.GetString("Str_Parameter");
            column = db.Tables[tableno].Columns.Add("Setting");
            column.Caption = resource_manager.GetString("Str_Setting");
            column = db.Tables[tableno].Columns.Add("Notes");
            column.Caption = resource_manager.GetString("Str_Notes");

            //Day Saving Settings
            tableno = (int)CfgTables.tblDAY_SAVING;
            column = db.Tables[tableno].Columns.Add("Parameter");
            column.Caption = resource_manager.GetString("Str_Parameter");
            column = db.Tables[tableno].Columns.Add("Setting");
            column.Caption = resource_manager.GetString("Str_Setting");
            column = db.Tables[tableno].Columns.Add("Notes");
            column.Caption = resource_manager.GetString("Str_Notes");

            //Panel Input Settings
            tableno = (int)CfgTables.tblPANEL_INPUTS;
            // The panel input table holds the point description and the action text for each input
            // on the panel.
            column = db.Tables[tableno].Columns.Add("Input");
            column.Caption = resource_manager.GetString("Str_Input");
            column = db.Tables[tableno].Columns.Add("Mode");
            column.Caption = resource_manager.GetString("Str_Mode");

            //Panel Output Settings
            tableno = (int)CfgTables.tblOUTPUTS;
            column = db.Tables[tableno].Columns.Add("Output");
            column.Caption = resource_manager.GetString("Str_Output");
            column = db.Tables[tableno].Columns.Add("Mode");
            column.Caption = resource_manager.GetString("Str_Mode");
            column = db.Tables[tableno].Columns.Add("Inverted");
            column.Caption = resource_manager.GetString("Str_Inverted");

            //RSI Settings
            tableno = (int)CfgTables.tblRSI;
            // The first four RSI columns go in the header band. The input and output columns that
            // follow get their own bands in CustomizeConfigGrid.
            column = db.Tables[tableno].Columns.Add("RSI");
            column.Caption = resource_manager.GetString("Str_Rsi");
            column = db.Tables[tableno].Columns.Add("InUse");
            column.Caption = resource_manager.GetString("Str_In_Use");
            column = db.Tables[tableno].Columns.Add("Buzzer");
            column.Caption = resource_manager.GetString("Str_Buzzer");
            column = db.Tables[tableno].Columns.Add("TickMutes");
            column.Caption = resource_manager.GetString("Str_Tick_Mutes");

            // The last input column of an RSI is always the key switch. With max_rsi_inputs = 3
            // the columns are Input1Mode, Input2Mode and KeySwitchInputMode.
            for (int i = 1; i <= max_rsi_inputs; i++)
            {
                // With max_rsi_inputs = 1, the only input column is KeySwitchInputMode. With 0
                // there are no input columns.
                if (i < max_rsi_inputs)
                {
                    column = db.Tables[tableno].Columns.Add("Input" + i.ToString() + "Mode");
                    column.Caption = resource_manager.GetString("Str_Input") + " " + i.ToString() + " " + resource_manager.GetString("Str_Mode");
                }
                else
                {
                    column = db.Tables[tableno].Columns.Add("KeySwitchInputMode");
                    column.Caption = resource_manager.GetString("Str_Key_Switch_Input_Mode");
                }
            }

            // Each output adds a mode column and an invert column, so with max_rsi_outputs = 2 the
            // table gains Output1Mode, Output1Invert, Output2Mode and Output2Invert.
            for (int j = 1; j <= max_rsi_outputs; j++)
            {
                column = db.Tables[tableno].Columns.Add("Output" + j.ToString() + "Mode");
                column.Caption = resource_manager.GetString("Str_Output") + " " + j.ToString() + " " + resource_manager.GetString("Str_Mode");
                column = db.Tables[tableno].Columns.Add("Output" + j.ToString() + "Invert");
                column.Caption = resource_manager.GetString("Str_Output") + " " + j.ToString() + " " + resource_manager.GetString("Str_Invert");
            }

            //create table relationships
            //no Id relationships at this stage
            for (int i = 1; i < db.Tables.Count; i++)
                db.Relations.Add(new DataRelation(table_name_str_resource.GetString(TABLE_NAME_RESOURCE_STR[i]), db.Tables[0].PrimaryKey[0], db.Tables[i].Columns["TLId"]));
        }

        /// <summary>
        /// Builds the grid views over db: a banded master view showing the top table's Setting
        /// column, one child view per relation, and extra bands in the RSI view for each input and
        /// output. The column names it looks up must exist in db, so the maxima passed in must be
        /// the ones the schema was built with.
        /// </summary>
        private void CustomizeConfigGrid(GridControl grid, BandedGridView view, int max_rsi_inputs, int max_rsi_outputs)
        {
            // The memo editor lets long texts wrap inside cells, together with RowAutoHeight on
            // the child views.
            RepositoryItemMemoEdit repositoryMemo = new RepositoryItemMemoEdit();
            grid.RepositoryItems.Add(repositoryMemo);

            //create top band
            BandedGridColumn colx = new BandedGridColumn();
            // The master view shows only Setting, with column headers hidden, so each master row
            // reads as a table title.
            colx.FieldName = "Setting";
            colx.Visible = true;
            colx.VisibleIndex = 0;
            view.OptionsView.ShowColumnHeaders = false;
            view.Columns.Add(colx);
            view.Bands.Clear();
            // The band caption holds the program, retrieval time and checksum of the first
            // configuration.
            view.Bands.AddBand(resource_manager.GetString("Str_Program") + " " + site.Nodes[0].Configurations[0].Program + "   " + resource_manager.GetString("Str_Configuration_Retrieved") + " " + site.Nodes[0].Configurations[0].Timestamp.ToString() + "   " + resource_manager.GetString("Str_Configuration_Checksum") + " " + site.Nodes[0].Configurations[0].ConfigChecksum.ToString());
            view.Bands[0].Columns.Add(colx);
            view.Bands[0].AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Near;
            view.Bands[0].AppearanceHeader.TextOptions.WordWrap = WordWrap.NoWrap;
            view.Bands[0].AppearanceHeader.Options.UseTextOptions = true;
            grid.ViewCollection.Add(view);

            //now create child grid views
            foreach (DataRelation relation in db.Relations)
            {
                // The RSI view is banded so each input and output can have its own header band.
                // The other tables use plain grids.
                if (relation.RelationName == table_name_str_resource.GetString(TABLE_NAME_RESOURCE_STR[(int)CfgTables.tblRSI]))
                {
                    //RSI settings are a banded gris with bands for related inputs and outputs
                    BandedGridView childView = new BandedGridView();
                    // The input and output columns are placed in this band here, and added again
                    // to their own bands further down.
                    GridBand headerBand = childView.Bands.Add();
                    headerBand.AppearanceHeader.TextOptions.WordWrap = WordWrap.NoWrap;
                    headerBand.RowCount = 2;
                    headerBand.AppearanceHeader.Options.UseTextOptions = true;
                    childView.OptionsView.RowAutoHeight = true;
                    childView.OptionsView.ShowGroupPanel = false;
                    childView.OptionsBehavior.Editable = false;
                    childView.OptionsView.RowAutoHeight = true;
                    childView.OptionsView.ShowIndicator = false;

                    // Columns start at 2 to skip Id and TLId, which are keys and are not shown.
                    for (int i = 2; i < relation.ChildTable.Columns.Count; i++)
                    {
                        DataColumn dc = relation.ChildTable.Columns[i];
                        colx = new BandedGridColumn();
                        colx.FieldName = dc.ColumnName;
                        colx.Caption = dc.Caption;
                        colx.Visible = true;
                        // VisibleIndex takes the loop index, which starts at 2, so the columns
                        // keep their data order.
                        colx.VisibleIndex = i;
                        colx.ColumnEdit = grid.RepositoryItems[0];
                        childView.Columns.Add(colx);
                        childView.Bands[0].Columns.Add(colx);
                    }

                    grid.ViewCollection.Add(childView);
                    // The level node takes the relation's name, and that name is how the grid
                    // links a child view to its DataRelation.
                    grid.LevelTree.Nodes.Add(relation.RelationName, childView);
                }
                else
                {
                    //the rest are normal grid views
                    GridView childView = new GridView();
                    childView.OptionsView.RowAutoHeight = true;
                    childView.OptionsView.ShowGroupPanel = false;
                    childView.OptionsBehavior.Editable = false;
                    childView.OptionsView.RowAutoHeight = true;
                    childView.OptionsView.ShowIndicator = false;
                    // Only the plain child views get this handler, so the pulse display rule does
                    // not touch the RSI view.
                    childView.CustomColumnDisplayText += GridCustomColumnDisplayText;

                    // Columns start at 2 to skip Id and TLId, which are keys and are not shown.
                    for (int i = 2; i < relation.ChildTable.Columns.Count; i++)
                    {
                        DataColumn dc = relation.ChildTable.Columns[i];
                        GridColumn gridcol = new GridColumn();
                        gridcol.FieldName = dc.ColumnName;
                        gridcol.Caption = dc.Caption;
                        gridcol.Visible = true;
                        gridcol.VisibleIndex = i;
                        gridcol.ColumnEdit = grid.RepositoryItems[0];
                        childView.Columns.Add(gridcol);
                    }

                    grid.ViewCollection.Add(childView);
                    grid.LevelTree.Nodes.Add(relation.RelationName, childView);
                }
            }

            // The RSI view is looked up by its relation name, which is the localized table name.
            BandedGridView bgv = (BandedGridView)grid.LevelTree.Nodes[table_name_str_resource.GetString(TABLE_NAME_RESOURCE_STR[(int)CfgTables.tblRSI])].LevelTemplate;
            // The RSI number column is kept narrow and fixed, while ColumnAutoWidth spreads the
            // other columns across the view.
            bgv.Columns["RSI"].Width = 40;
            bgv.Columns["RSI"].OptionsColumn.FixedWidth = true;
            bgv.Columns["RSI"].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            bgv.OptionsView.ColumnAutoWidth = true;

            // The loop stops before max_rsi_inputs because the last input already has its own key
            // switch band, gb2, added below.
            for (int i = 1; i < max_rsi_inputs; i++)
            {
                GridBand gb = new GridBand();
                // Input bands have a minimum width of 80, and the key switch band below uses 100.
                gb.MinWidth = 80;
                gb.Caption = resource_manager.GetString("Str_Input") + " " + i.ToString();
                gb.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gb.AppearanceHeader.Options.UseTextOptions = true;
                colx = (BandedGridColumn)bgv.Columns["Input" + i.ToString() + "Mode"];
                colx.Caption = resource_manager.GetString("Str_Mode");
                gb.Columns.Add(colx);
                bgv.Bands.Add(gb);
            }

            // With no RSI inputs the schema has no key switch column, so the band is left out.
            if (max_rsi_inputs > 0)
            {
                GridBand gb2 = new GridBand();
                gb2.MinWidth = 100;
                gb2.Caption = resource_manager.GetString("Str_Key_Switch");
                gb2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gb2.AppearanceHeader.TextOptions.WordWrap = WordWrap.NoWrap;
                gb2.RowCount = 2;
                gb2.AppearanceHeader.Options.UseTextOptions = true;
                colx = (BandedGridColumn)bgv.Columns["KeySwitchInputMode"];
                colx.Caption = resource_manager.GetString("Str_Mode");
                gb2.Columns.Add(colx);
                bgv.Bands.Add(gb2);
            }

            // Each output band holds its mode and invert columns, captioned Mode and Invert under
            // the band's output title.
            for (int i = 1; i <= max_rsi_outputs; i++)
            {
                GridBand gb = new GridBand();
                gb.Caption = resource_manager.GetString("Str_Output") + " " + i.ToString();
                gb.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gb.AppearanceHeader.Options.UseTextOptions = true;
                colx = (BandedGridColumn)bgv.Columns["Output" + i.ToString() + "Mode"];
                colx.Caption = resource_manager.GetString("Str_Mode");
                gb.Columns.Add(colx);
                colx = (BandedGridColumn)bgv.Columns["Output" + i.ToString() + "Invert"];
                colx.Caption = resource_manager.GetString("Str_Invert");
                gb.Columns.Add(colx);

                bgv.Bands.Add(gb);
            }
        }

        /// <summary>
        /// Display text hook for the plain child views. It changes only how values are shown; the
        /// DataSet keeps its text.
        /// </summary>
        private void GridCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Only the first pulse's on and off times are checked. Non-digits are stripped, so "3
            // seconds" becomes "3", which is not the invalid duration, and the cell shows
            // unchanged.
            if (e.Column.FieldName == "Pulse1OnTime" || e.Column.FieldName == "Pulse1OffTime")
            {
                // A raw value of 255 after removing non-digits is shown as "-", so "255 seconds"
                // never appears for the first pulse times. A value with no digits, such as the
                // unavailable text, is shown as it is.
                string digits = Regex.Replace(e.Value.ToString(), @"\D", String.Empty);
                if (digits != String.Empty && Convert.ToInt32(digits) == ExGeneralSettings.InvalidPulseDuration)
                {
                    e.DisplayText = "-";
                }
            }
        }

        /// <summary>
        /// Builds a detail row from a queue of alternating column names and values, and adds it to
        /// the table when post_row is true; every call in this presenter passes true. A name that
        /// is not in the table makes the indexer throw.
        /// </summary>
        private DataRow AddDetailRow(DataTable tbl, int tlid, bool post_row, Queue<object> data_q)
        {
            DataRow row = tbl.NewRow();
            string colname;

            // Id is the row count before the add, so ids go 0, 1, 2 … only when every row is
            // posted. A row that is not posted leaves the next row with the same id.
            row["Id"] = tbl.Rows.Count;
            // TLId is the table's own CfgTables value, which equals the Id of its top row, so all
            // rows of one table sit under that title. Zone rows, for example, get TLId 1.
            row["TLId"] = tlid;

            // The queue holds column name and value pairs. Draining it fully leaves it empty, so
            // callers can reuse one queue for the next row.
            while (data_q.Count > 0)
            {
                colname = (string)data_q.Dequeue();
                row[colname] = data_q.Dequeue();
            }

            if (post_row)
                tbl.Rows.Add(row);

            return row;
        }

        /// <summary>
        /// Array form of AddDetailRow, used where all column values are known up front.
        /// </summary>
        private DataRow AddDetailRow(DataTable tbl, int foreign_key, bool post_row, object[] data)
        {
            DataRow row = tbl.NewRow();

            row["Id"] = tbl.Rows.Count;
            row["TLId"] = foreign_key;

            // The data array is flat pairs of name and value: {"Setting", x, "Notes", y} fills two
            // columns. An odd length would read past the end.
            for (int i = 0; i < data.Length; i += 2)
            {
                row[(string)data[i]] = data[i+1];
            }

            if (post_row)
                tbl.Rows.Add(row);

            return row;
        }

        /// <summary>
        /// Yes or No text from the main string table.
        /// </summary>
        private string BoolToYN(bool value)
        {
            if (value)
                return resource_manager.GetString("Str_Yes");
            else
                return resource_manager.GetString("Str_No");
        }

        /// <summary>
        /// Exactly 1 gives the singular text. Every other value, 0 included, gives the number and
        /// the plural, so 0 shows "0" and the seconds word.
        /// </summary>
        private string TimeInSecStr(int seconds)
        {
            if (seconds == 1)
                return resource_manager.GetString("Str_One_Second");
            else
                return seconds.ToString() + " " + resource_manager.GetString("Str_Seconds");
        }

        private string TimeInSecAsMinuteStr(int seconds)
        {
            // Whole minutes only: 90 seconds shows as "1 minute".
            int time_in_mins = seconds / 60;
            // 59 seconds gives 0 and shows "0" with the minutes word. 120 seconds gives 2.
            if (time_in_mins == 1)
                return resource_manager.GetString("Str_One_Minute");
            else
                return time_in_mins.ToString() + " " + resource_manager.GetString("Str_Minutes");
        }

        /// <summary>
        /// Fills the detection zone table: first five rows of setting names and notes, then one
        /// cell per zone in each row.
        /// </summary>
        private void PopulateZoneSettingsTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblDET_ZONE];
            List<ExZoneTO> zones = site.Nodes[0].Configurations[0].Zones;

            //Add settings
            //row 0
            AddDetailRow(tbl, (int)CfgTables.tblDET_ZONE, true, new object[] { "Setting", resource_manager.GetString("Str_Sounder_Delay"), "Notes", resource_manager.GetString("Str_0_To_600_Seconds") });
            AddDetailRow(tbl, (int)CfgTables.tblDET_ZONE, true, new object[] { "Setting", resource_manager.GetString("Str_Verify_Time"), "Notes", resource_manager.GetString("Str_0_To_30_Seconds") });
            AddDetailRow(tbl, (int)CfgTables.tblDET_ZONE, true, new object[] { "Setting", resource_manager.GetString("Str_Intrinsically_Safe_Barrier_Fitted"), "Notes", resource_manager.GetString("Str_Yes_Or_No") });
            AddDetailRow(tbl, (int)CfgTables.tblDET_ZONE, true, new object[] { "Setting", resource_manager.GetString("Str_Short_Circuit_Is_Considered_A_Fire_Alarm"), "Notes", resource_manager.GetString("Str_Used_To_Support_Older_Detectors") });
            AddDetailRow(tbl, (int)CfgTables.tblDET_ZONE, true, new object[] { "Setting", resource_manager.GetString("Str_Non_Latching_Fire"), "Notes", resource_manager.GetString("Str_Fire_Automatically_Clears") });

            //Add zone values
            foreach (ExZoneTO zoneto in zones)
            {
                // The column name matches the one CreateConfigSchema made for this zone.
                string coln = "Zone" + zoneto.Number.ToString();
                // Row index i is the order of the five AddDetailRow calls above, so the switch
                // cases must follow that order.
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    DataRow row = tbl.Rows[i];
                    // Each cell is written between BeginEdit and EndEdit on a row that is already
                    // posted.
                    row.BeginEdit();
                    switch (i)
                    {
                        // Delays are in seconds, with the singular text for exactly 1.
                        case 0: row[coln] = TimeInSecStr(zoneto.DetectorToSdrDelay); break;
                        case 1: row[coln] = TimeInSecStr(zoneto.VerifyTime); break;
                        case 2: row[coln] = BoolToYN(zoneto.ISZone); break;
                        case 3: row[coln] = BoolToYN(zoneto.ShortAsAlarm); break;
                        case 4: row[coln] = BoolToYN(zoneto.NonLatchAlarm); break;
                        default: break;
                    }
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// Fills the sounder table: one row per zone giving every sounder's mode for that zone,
        /// then seven fixed rows. With 3 zones and 4 sounders the table gets 10 rows, each with 4
        /// sounder cells.
        /// </summary>
        private void PopulateSdrCircuitSettingsTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblSDR_CIRCUIT];
            List<ExSounderTO> sounders = site.Nodes[0].Configurations[0].Sounders;
            List<ExZoneTO> zones = site.Nodes[0].Configurations[0].Zones;

            //Add settings
            //row 0
            //create a queue of data
            Queue<object> data = new Queue<object>();

            //queue sounder settings
            for (int i = 0; i < zones.Count; i++)
            {
                // Each row starts with its Setting and Notes pairs, followed by one pair per
                // sounder column.
                data.Enqueue("Setting");
                data.Enqueue(resource_manager.GetString("Str_Zone") + " " + zones[i].Number.ToString() + " " + resource_manager.GetString("Str_Fire_Sounder_Mode"));
                data.Enqueue("Notes");
                data.Enqueue(resource_manager.GetString("Str_Off_Pulse1_Pulse2_On"));

                for (int j = 1; j <= sounders.Count; j++)
                {
                    data.Enqueue("Sounder" + j.ToString());
                    // The index is clamped to the last entry, "Str_Invalid", so an operation value
                    // out of range shows as invalid and does not throw. ZoneOperation is read by
                    // zone position i, so every sounder must have at least as many entries as
                    // there are zones.
                    data.Enqueue(sounder_mode_str_resource.GetString(SDR_MODE_RESOURCE_STR[Math.Min(sounders[j - 1].ZoneOperation[i].Operation, SDR_MODE_RESOURCE_STR.Length - 1)]));
                }

                // AddDetailRow drains the queue, so the same queue is filled again for the next
                // row.
                AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);
            }

            data.Enqueue("Setting");
            data.Enqueue(resource_manager.GetString("Str_Stage1_Sounder_Mode"));
            data.Enqueue("Notes");
            data.Enqueue(resource_manager.GetString("Str_Off_Pulse1_Pulse2_On"));

            for (int j = 1; j <= sounders.Count; j++)
            {
                data.Enqueue("Sounder" + j.ToString());
                // The stage 1 mode is clamped like the zone rows, so a stored 9 indexes 5 and
                // shows Str_Invalid.
                data.Enqueue(sounder_mode_str_resource.GetString(SDR_MODE_RESOURCE_STR[Math.Min(sounders[j - 1].Stage1, SDR_MODE_RESOURCE_STR.Length - 1)]));
            }

            AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);

            //Queue countdown
            data.Enqueue("Setting");
            data.Enqueue(resource_manager.GetString("Str_Countdown_Sounder_Mode"));
            data.Enqueue("Notes");
            data.Enqueue(resource_manager.GetString("Str_Off_Pulse1_Pulse2_On"));

            for (int j = 1; j <= sounders.Count; j++)
            {
                data.Enqueue("Sounder" + j.ToString());
                data.Enqueue(sounder_mode_str_resource.GetString(SDR_MODE_RESOURCE_STR[Math.Min(sounders[j - 1].Countdown, SDR_MODE_RESOURCE_STR.Length - 1)]));
            }

            AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);

            //Queue stage 2
            data.Enqueue("Setting");
            data.Enqueue(resource_manager.GetString("Str_Stage2_Sounder_Mode"));
            data.Enqueue("Notes");
            data.Enqueue(resource_manager.GetString("Str_Off_Pulse1_Pulse2_On"));

            for (int j = 1; j <= sounders.Count; j++)
            {
                data.Enqueue("Sounder" + j.ToString());
                data.Enqueue(sounder_mode_str_resource.GetString(SDR_MODE_RESOURCE_STR[Math.Min(sounders[j - 1].Stage2, SDR_MODE_RESOURCE_STR.Length - 1)]));
            }

            AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);

            //Queue sound alarms
            data.Enqueue("Setting");
            data.Enqueue(resource_manager.GetString("Str_Sound_Alarms_Sounder_Mode"));
            data.Enqueue("Notes");
            data.Enqueue(resource_manager.GetString("Str_Off_Pulse1_Pulse2_On"));

            for (int j = 1; j <= sounders.Count; j++)
            {
                data.Enqueue("Sounder" + j.ToString());
                data.Enqueue(sounder_mode_str_resource.GetString(SDR_MODE_RESOURCE_STR[Math.Min(sounders[j - 1].SoundAlarm, SDR_MODE_RESOURCE_STR.Length - 1)]));
            }

            AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);


            //Pulse during hold
            data.Enqueue("Setting");
            data.Enqueue(resource_manager.GetString("Str_Pulse_During_Hold_Condition"));
            data.Enqueue("Notes");
            data.Enqueue(resource_manager.GetString("Str_Yes_Or_No"));

            for (int j = 1; j <= sounders.Count; j++)
            {
                data.Enqueue("Sounder" + j.ToString());
                // Boolean sounder options show as Yes or No.
                data.Enqueue(BoolToYN(sounders[j-1].PulseOnHold));
            }

            AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);

            //Respond to silence key
            data.Enqueue("Setting");
            data.Enqueue(resource_manager.GetString("Str_Respond_To_Silence_Key"));
            data.Enqueue("Notes");
            data.Enqueue(resource_manager.GetString("Str_Yes_Or_No"));

            for (int j = 1; j <= sounders.Count; j++)
            {
                data.Enqueue("Sounder" + j.ToString());
                data.Enqueue(BoolToYN(sounders[j-1].MaySilence));
            }

            AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);

            //Respond to zone test
            data.Enqueue("Setting");
            data.Enqueue(resource_manager.GetString("Str_Respond_To_Zone_Test_Fire"));
            data.Enqueue("Notes");
            data.Enqueue(resource_manager.GetString("Str_Yes_Or_No"));

            for (int j = 1; j <= sounders.Count; j++)
            {
                data.Enqueue("Sounder" + j.ToString());
                data.Enqueue(BoolToYN(sounders[j-1].SoundOnTest));
            }

            AddDetailRow(tbl, (int)CfgTables.tblSDR_CIRCUIT, true, data);
        }

        /// <summary>
        /// Fills the single pulse pattern row, or puts the unavailable text in every cell when the
        /// site holds incomplete configuration data.
        /// </summary>
        private void PopulatePatternsTable()
        {
            ExGeneralSettingsTO gen = site.Nodes[0].Configurations[0].GeneralSettings;
            DataTable tbl = db.Tables[(int)CfgTables.tblPATTERNS];

            // The check covers every configuration of every node, not just the one being shown.
            bool configuration_is_incomplete = SiteHasMissingConfigData(site);

            //create row and write values
            AddDetailRow(tbl, (int)CfgTables.tblPATTERNS, true,
                         new object[]
                             {
                                "Pulse1OnTime", configuration_is_incomplete ? resource_manager.GetString("Str_Unavailable") : TimeInSecStr(gen.Pulse1OnDuration),
                                "Pulse1OffTime", configuration_is_incomplete ? resource_manager.GetString("Str_Unavailable") : TimeInSecStr(gen.Pulse1OffDuration),
                                "Pulse2OnTime", configuration_is_incomplete ? resource_manager.GetString("Str_Unavailable") : TimeInSecStr(gen.PulseOnDuration),
                                "Pulse2OffTime", configuration_is_incomplete ? resource_manager.GetString("Str_Unavailable") : TimeInSecStr(gen.PulseOffDuration),
                                "ReleaseOnHoldOnTime", configuration_is_incomplete ? resource_manager.GetString("Str_Unavailable") : TimeInSecStr(gen.HoldOnDuration),
                                "ReleaseOnHoldOffTime", configuration_is_incomplete ? resource_manager.GetString("Str_Unavailable") : TimeInSecStr(gen.HoldOffDuration)
                             });
        }

        /// <summary>
        /// Fills the extinguishing rows. When the site holds incomplete data, it then overwrites
        /// every Setting cell with the unavailable text, and the names and notes stay.
        /// </summary>
        private void PopulateExtinguishingTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblEXTINGUISHING];
            ExExtinguishingTO extto = site.Nodes[0].Configurations[0].Extinguishing;

            // An actuator that has not been learnt shows the not-learnt text, whatever its type
            // flag says.
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Actuator_Type"), "Setting", extto.ActuatorLearnt ? (extto.MetronActuator ? resource_manager.GetString("Str_Metron") : resource_manager.GetString("Str_Solenoid")) : resource_manager.GetString("Str_Not_Learnt"), "Notes", resource_manager.GetString("Str_Metron_Or_Solenoid") });
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Countdown_Time_Auto_Trigger"), "Setting", TimeInSecStr(extto.ActAutoDelay), "Notes", resource_manager.GetString("Str_0_To_60_Seconds") });
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Countdown_Time_Manual_Trigger"), "Setting", TimeInSecStr(extto.ActManualDelay), "Notes", resource_manager.GetString("Str_0_To_60_Seconds") });
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Release_Period"), "Setting", TimeInSecStr(extto.ReleaseDuration), "Notes", resource_manager.GetString("Str_0_To_600_Seconds") }); //seconds
            // TimeBeforeReset is held in seconds and shown in whole minutes.
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Reset_Inhibit_Time"), "Setting", TimeInSecAsMinuteStr(extto.TimeBeforeReset), "Notes", resource_manager.GetString("Str_0_To_30_Minutes") });  //minutes
            // HoldMode is clamped to the last entry, so 3 or more shows Str_Invalid.
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Countdown_Timer_Following_Hold"), "Setting", hold_time_str_resource.GetString(HOLD_TIME_RESOURCE_STR[Math.Min(extto.HoldMode, HOLD_TIME_RESOURCE_STR.Length - 1)]), "Notes", resource_manager.GetString("Str_Countdown_Timer_Following_Hold_Options") });
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Gas_Reset_During_Countdown"), "Setting", extto.ResetInDelay ? resource_manager.GetString("Str_Allow_Reset") : resource_manager.GetString("Str_Prevent_Reset"), "Notes", resource_manager.GetString("Str_Reset_Options") });
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Flow_Detection_Required_For_Released_State"), "Setting", BoolToYN(extto.FlowDetect), "Notes", resource_manager.GetString("Str_Yes_Or_No") });
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Extract_Timer"), "Setting", TimeInSecAsMinuteStr(extto.ExtractionTime), "Notes", resource_manager.GetString("Str_0_To_120_Minutes") });
            AddDetailRow(tbl, (int)CfgTables.tblEXTINGUISHING, true, new object[] { "Parameter", resource_manager.GetString("Str_Extract_Mode"), "Setting", extto.ManualExtractPrompt ? resource_manager.GetString("Str_Manual_Prompt") : resource_manager.GetString("Str_Automatic"), "Notes", resource_manager.GetString("Str_Extract_Mode_Options") });

            if (SiteHasMissingConfigData(site))
            {
                foreach (DataRow row in tbl.Rows)
                {
                    row.BeginEdit();
                    row["Setting"] = resource_manager.GetString("Str_Unavailable");
                    row.EndEdit();
                }
            }
        }


        /// <summary>
        /// Fills two rows showing which zones take part in the all-zones trigger and which in the
        /// any-zone trigger, with a tick or a dash in each zone column.
        /// </summary>
        private void PopulateAutoReleaseSetup()
        {
            //create a queue of data
            Queue<object> data = new Queue<object>();
            
            //Queue values for AND
            data.Enqueue("Parameter");
            data.Enqueue(resource_manager.GetString("Str_Trigger_When_All_Zones_Are_In_Fire"));
            data.Enqueue("Notes");
            // The notes text is a literal tick-or-dash string, not a resource, so it is the same
            // in every language.
            data.Enqueue("√ or -");

            foreach (ExZoneTO zoneto in site.Nodes[0].Configurations[0].Zones)
            {
                data.Enqueue("Zone" + zoneto.Number.ToString());
                // DetectorMode 3 or 4 means the zone takes part in the all-zones (AND) trigger,
                // and 2 means the any-zone (OR) trigger, as shown by the two rows this method
                // builds.
                data.Enqueue(((zoneto.DetectorMode > 2) & (zoneto.DetectorMode < 5)) ? "√" : "-"); 
            }

            // A zone with DetectorMode 3 shows a tick in this row and a dash in the next. Mode 1
            // shows a dash in both.
            AddDetailRow(db.Tables[(int)CfgTables.tblRELEASE_SETUP], (int)CfgTables.tblRELEASE_SETUP, true, data);

            //Create row used for OR
            //Queue values for OR
            data.Enqueue("Parameter");
            data.Enqueue(resource_manager.GetString("Str_Trigger_When_Any_Zones_Are_In_Fire"));
            data.Enqueue("Notes");
            data.Enqueue("√ or -");

            foreach (ExZoneTO zoneto in site.Nodes[0].Configurations[0].Zones)
            {
                data.Enqueue("Zone" + zoneto.Number.ToString());
                data.Enqueue((zoneto.DetectorMode == 2) ? "√" : "-");
            }

            AddDetailRow(db.Tables[(int)CfgTables.tblRELEASE_SETUP], (int)CfgTables.tblRELEASE_SETUP, true, data);
        }

        /// <summary>
        /// Fills the general settings rows, with the same unavailable overwrite as the
        /// extinguishing table.
        /// </summary>
        private void PopulateGenSettingsTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblGENERAL];
            ExGeneralSettingsTO gen = site.Nodes[0].Configurations[0].GeneralSettings;

            // L2Timeout is cast to int and shown in whole minutes.
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Level2_Timeout"), "Setting", TimeInSecAsMinuteStr((int)gen.L2Timeout), "Notes", resource_manager.GetString("Str_0_To_5_Minutes") });
            // The flag is inverted for display: InhibitEarthFault set to true shows Off.
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Earth_Fault_Detection"), "Setting", gen.InhibitEarthFault ? resource_manager.GetString("Str_Off") : resource_manager.GetString("Str_On"), "Notes", resource_manager.GetString("Str_On_Or_Off") });
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Pressure_Low_Inputs"), "Setting", gen.PressureNormallyClosed ? resource_manager.GetString("Str_Normally_Closed") : resource_manager.GetString("Str_Normally_Open"), "Notes", resource_manager.GetString("Str_Normally_Open_Normally_Closed") });
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Log_Mode"), "Setting", gen.LogNormals ? resource_manager.GetString("Str_Standard_Plus") : resource_manager.GetString("Str_Standard"), "Notes", resource_manager.GetString("Str_Log_Mode_Options") });
            // The service number is written as it is, without formatting.
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Service_Number"), "Setting", gen.ServiceNo, "Notes", resource_manager.GetString("Str_Service_Number_Options") });
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Next_Service_Due"), "Setting", gen.ServiceDue.ToString(), "Notes", ""});
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Mute_Access_Level"), "Setting", gen.Level1Mute ? resource_manager.GetString("Str_Level_1") : resource_manager.GetString("Str_Level_2"), "Notes", resource_manager.GetString("Str_Level_1_Or_Level_2") });
            AddDetailRow(tbl, (int)CfgTables.tblGENERAL, true, new object[] { "Parameter", resource_manager.GetString("Str_Reset_Mode"), "Setting", gen.SeperateGasReset ? resource_manager.GetString("Str_Prompt_For_Gas_Or_Fire_Reset") : resource_manager.GetString("Str_Always_Reset_Gas_Or_Fire"), "Notes", resource_manager.GetString("Str_Reset_Mode_Options") });

            if (SiteHasMissingConfigData(site))
            {
                foreach (DataRow row in tbl.Rows)
                {
                    row.BeginEdit();
                    row["Setting"] = resource_manager.GetString("Str_Unavailable");
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// Lists level 1 and 2 passcodes as numbered users, then each level 3 code as an engineer
        /// code. With levels 2, 1, 3, 2 in the list, the rows are User 1, User 2, User 3 and then
        /// the engineer code. A level above 3 falls in neither list and is not shown.
        /// </summary>
        private void PopulatePasscodesTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblPASSCODES];
            // Level 1 and 2 codes are numbered as users in list order. Level 3 codes follow as
            // engineer codes.
            List<ExPasscodeTO> l1_l2_passcodes = site.Nodes[0].Configurations[0].Passcodes.FindAll(passcode => passcode.Level < 3);

            int user_count = 1;
            foreach (ExPasscodeTO passcode in l1_l2_passcodes)
            {
                AddDetailRow(tbl, (int)CfgTables.tblPASSCODES, true, new object[] { "Parameter", resource_manager.GetString("Str_User") + " " + user_count.ToString() + " " + resource_manager.GetString("Str_Passcode"), "Setting", passcode.Passcode.ToString(), "Notes", resource_manager.GetString("Str_Level") + " " + passcode.Level.ToString() + " " + resource_manager.GetString("Str_Access") });
                user_count++;
            }

            List<ExPasscodeTO> l3_passcodes = site.Nodes[0].Configurations[0].Passcodes.FindAll(passcode => passcode.Level == 3);

            foreach (ExPasscodeTO passcode in l3_passcodes)
            {
                AddDetailRow(tbl, (int)CfgTables.tblPASSCODES, true, new object[] { "Parameter", resource_manager.GetString("Str_Engineers_Passcode"), "Setting", passcode.Passcode.ToString(), "Notes", resource_manager.GetString("Str_Level") + " " + passcode.Level.ToString() + " " + resource_manager.GetString("Str_Access") });
            }
        }

        /// <summary>
        /// Builds the clock-forward and clock-backward rows as order, day and month text, or the
        /// not-used text when daylight saving is off.
        /// </summary>
        private void PopulateDaySavingTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblDAY_SAVING];
            ExDaylightSavingTO daysaveto = site.Nodes[0].Configurations[0].DaylightSaving;

            string str;

            if (daysaveto.Enabled)
            {
                // Day and month are stored from 1 and the tables start at 0, hence the -1. The
                // subtraction is done on a byte, so a stored 0 wraps to 255 and is then clamped to
                // the last entry (Sunday or December). The order value is clamped to
                // "Str_Invalid".
                str = order_str_resource.GetString(ORDER_STR[(int)Math.Min(daysaveto.ForwardOrder, (byte)(ORDER_STR.Length - 1))]) + " " + day_str_resource.GetString(DAYS_STR[(int)Math.Min((byte)(daysaveto.ForwardDay - 1), (byte)(DAYS_STR.Length - 1))]) + " " + resource_manager.GetString("Str_Of") + " " + month_str_resource.GetString(MONTHS_STR[(int)Math.Min((byte)(daysaveto.ForwardMonth - 1), (byte)(MONTHS_STR.Length - 1))]);
            }
            else
            {
                str = resource_manager.GetString("Str_Not_Used");
            }
            AddDetailRow(tbl, (int)CfgTables.tblDAY_SAVING, true, new object[] { "Parameter", resource_manager.GetString("Str_Change_Clock_Forward"), "Setting", str, "Notes", resource_manager.GetString("Str_Daylight_Saving_Options") });
        
            if (daysaveto.Enabled)
            {
                // When saving is disabled, str still holds "Str_Not_Used" from the forward row, so
                // the backward row shows the same text.
                str = order_str_resource.GetString(ORDER_STR[(int)Math.Min(daysaveto.BackwardOrder, (byte)(ORDER_STR.Length - 1))]) + " " + day_str_resource.GetString(DAYS_STR[(int)Math.Min((byte)(daysaveto.BackwardDay - 1), (byte)(DAYS_STR.Length - 1))]) + " " + resource_manager.GetString("Str_Of") + " " + month_str_resource.GetString(MONTHS_STR[(int)Math.Min((byte)(daysaveto.BackwardMonth - 1), (byte)(MONTHS_STR.Length - 1))]);
            }
            AddDetailRow(tbl, (int)CfgTables.tblDAY_SAVING, true, new object[] { "Parameter", resource_manager.GetString("Str_Change_Clock_Backward"), "Setting", str, "Notes", resource_manager.GetString("Str_Daylight_Saving_Options") });
        
            // As in the other tables, the Setting cells are replaced when the site holds
            // incomplete data.
            if (SiteHasMissingConfigData(site))
            {
                foreach (DataRow row in tbl.Rows)
                {
                    row.BeginEdit();
                    row["Setting"] = resource_manager.GetString("Str_Unavailable");
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// Lists the inputs on the panel itself, ordered by SubAddress, as description and action
        /// text.
        /// </summary>
        private void PopulatePanelInputsTable()
        {
            List<ExPointTO> sorted_input_points = new List<ExPointTO>();

            foreach (ExPointTO pointto in site.Nodes[0].Configurations[0].Points)
            {
                // Only points at Address 0 are on the panel itself; RSI points have an Address
                // above 0. A point is kept when an input is linked to it.
                ExInputTO input = site.Nodes[0].Configurations[0].Inputs.Find(inputto => (inputto.PointId == pointto.PointId) && (pointto.Address == 0));
                if (input != null)
                {
                    sorted_input_points.Add(pointto);
                }
            }

            //sort the points by subaddress
            sorted_input_points.Sort((point1, point2) => point1.SubAddress.CompareTo(point2.SubAddress));

            // List.Sort is not stable, so two points with the same SubAddress may come out in
            // either order.
            foreach (ExPointTO pointto in sorted_input_points)
            {
                ExInputTO input = site.Nodes[0].Configurations[0].Inputs.Find(inputto => (inputto.PointId == pointto.PointId) && (pointto.Address == 0));
                if (input != null)
                {
                    // Action is clamped to the last entry, so an unknown action shows Str_Invalid.
                    AddDetailRow(db.Tables[(int)CfgTables.tblPANEL_INPUTS], (int)CfgTables.tblPANEL_INPUTS, true, new object[] { "Input", pointto.Description, "Mode", in_action_str_resource.GetString(IN_ACTION_RESOURCE_STR[Math.Min(input.Action, IN_ACTION_RESOURCE_STR.Length - 1)]) });
                }
            }
        }

        /// <summary>
        /// The same as PopulatePanelInputsTable, but for outputs, with the inverted flag added as
        /// Yes or No.
        /// </summary>
        private void PopulatePanelOutputsTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblOUTPUTS];
            List<ExOutputTO> outputs = site.Nodes[0].Configurations[0].Outputs;
            List<ExPointTO> points = site.Nodes[0].Configurations[0].Points;

            List<ExPointTO> sorted_output_points = new List<ExPointTO>();

            //first find the output points
            foreach (ExPointTO pointto in points)
            {
                ExOutputTO output = outputs.Find(outputto => (outputto.PointId == pointto.PointId) && (pointto.Address == 0));
                if (output != null)
                {
                    sorted_output_points.Add(pointto);
                }
            }

            //sort the points by subaddress
            sorted_output_points.Sort((point1, point2) => point1.SubAddress.CompareTo(point2.SubAddress));

            //now sort the outputs
            foreach (ExPointTO pointto in sorted_output_points)
            {
                ExOutputTO output = outputs.Find(outputto => (outputto.PointId == pointto.PointId) && (pointto.Address == 0));
                if (output != null)
                {
                    AddDetailRow(tbl, (int)CfgTables.tblOUTPUTS, true, new object[] { "Output", pointto.Description, "Mode", out_style_str_resource.GetString(OUT_STYLE_RESOURCE_STR[Math.Min(output.Style, OUT_STYLE_RESOURCE_STR.Length - 1)]), "Inverted", BoolToYN(output.Invert) });
                }
            }
        }

        /// <summary>
        /// Writes one row per RSI unit that has its own point at SubAddress 0 with an Address above
        /// 0. Units without such a point are left out.
        /// </summary>
        private void PopulateRSISettingsTable()
        {
            DataTable tbl = db.Tables[(int)CfgTables.tblRSI];
            List<ExRSIUnitTO> rsis = site.Nodes[0].Configurations[0].RSIUnits;
            List<ExInputTO> inputs = site.Nodes[0].Configurations[0].Inputs;
            List<ExOutputTO> outputs = site.Nodes[0].Configurations[0].Outputs;
            List<ExPointTO> points = site.Nodes[0].Configurations[0].Points;

            List<ExPointTO> rsi_points = new List<ExPointTO>();
            foreach (ExRSIUnitTO rsito in rsis)
            {
                // The order follows RSIUnits, so the RSI numbers below count units in list order,
                // not by address.
                ExPointTO rsi_pointto = points.Find(pointto => (rsito.PointId == pointto.PointId) && (pointto.Address > 0) && (pointto.SubAddress == 0)); //rsis always have subaddress 0
                if (rsi_pointto != null)
                {
                    rsi_points.Add(rsi_pointto);
                }
            }

            List<ExPointTO> io_points;
            Queue<object> data = new Queue<object>();
            int count = 0;
            int ct;

            foreach (ExPointTO rsi_pointto in rsi_points)
            {
                // count numbers only the units that made it into rsi_points, so the RSI column
                // runs 1, 2, 3 without gaps.
                count++;
                // The unit is found again by PointId. With two units on one PointId, the first is
                // used for both.
                ExRSIUnitTO rsi = rsis.Find(rsito => (rsito.PointId == rsi_pointto.PointId));
                data.Enqueue("RSI");
                data.Enqueue(count.ToString());
                data.Enqueue("InUse");
                data.Enqueue(BoolToYN(rsi.Active));
                data.Enqueue("Buzzer");
                data.Enqueue(rsi.Buzz ? resource_manager.GetString("Str_Used") : resource_manager.GetString("Str_Not_Used"));
                data.Enqueue("TickMutes");
                data.Enqueue(BoolToYN(rsi.TickMute));

                // This search also finds the RSI point itself at SubAddress 0. It is skipped below
                // only because no input or output is linked to it.
                io_points = points.FindAll(pointto => pointto.Address == rsi_pointto.Address);

                // ct counts only the points that have a linked input, so inputs are numbered in
                // the order of the points list.
                ct = 1;
                foreach (ExPointTO rsi_input_point in io_points)
                {
                    ExInputTO rsi_input = inputs.Find(input => input.PointId == rsi_input_point.PointId);
                    if (rsi_input != null)
                    {
                        // This keeps the rule of CreateConfigSchema: inputs 1 and 2 are named by
                        // number and the third goes to KeySwitchInputMode. It only matches the
                        // schema when max_rsi_inputs is 3; a fourth input would also write to
                        // KeySwitchInputMode and replace the third.
                        if (ct < 3)
                        {
                            data.Enqueue("Input" + ct.ToString() + "Mode");
                        }
                        else
                        {
                            data.Enqueue("KeySwitchInputMode");
                        }
                        data.Enqueue(in_action_str_resource.GetString(IN_ACTION_RESOURCE_STR[Math.Min(rsi_input.Action, IN_ACTION_RESOURCE_STR.Length - 1)]));
                        ct++;
                    }
                }

                // Outputs are numbered from 1 on their own count, and each gives a mode cell and
                // an invert cell.
                ct = 1;
                foreach (ExPointTO rsi_output_point in io_points)
                {
                    ExOutputTO rsi_output = outputs.Find(output => output.PointId == rsi_output_point.PointId);
                    if (rsi_output != null)
                    {
                        data.Enqueue("Output" + ct.ToString() + "Mode");
                        data.Enqueue(out_style_str_resource.GetString(OUT_STYLE_RESOURCE_STR[Math.Min(rsi_output.Style, OUT_STYLE_RESOURCE_STR.Length - 1)]));
                        data.Enqueue("Output" + ct.ToString() + "Invert");
                        data.Enqueue(BoolToYN(rsi_output.Invert));
                        ct++;
                    }
                }

                // The queue holds this unit's pairs, and AddDetailRow empties it before the next
                // unit.
                AddDetailRow(tbl, (int)CfgTables.tblRSI, true, data);
            }
        }

        /// <summary>
        /// Each method fills only its own table, and all of them need the columns
        /// CreateConfigSchema has just built.
        /// </summary>
        private void PopulateConfigDB()
        {
            PopulateZoneSettingsTable();
            PopulateSdrCircuitSettingsTable();
            PopulatePatternsTable();
            PopulateExtinguishingTable();
            PopulateAutoReleaseSetup();
            PopulateGenSettingsTable();
            PopulatePasscodesTable();
            PopulateDaySavingTable();
            PopulatePanelInputsTable();
            PopulatePanelOutputsTable();
            PopulateRSISettingsTable();
        }

        /// <summary>
        /// Views and repository items are cleared first. CustomizeConfigGrid then adds the memo
        /// item at index 0, which every column uses.
        /// </summary>
        private void ClearConfigGrid(GridControl grid, BandedGridView view)
        {
            grid.ViewCollection.Clear();
            grid.RepositoryItems.Clear();
            view.Columns.Clear();
            view.Bands.Clear();
        }

        /// <summary>
        /// Clears and rebuilds the grid views, and with refresh_data the DataSet as well.
        /// GetMaxRSIIO runs either way, so the bands match the RSI columns. With refresh_data
        /// false, db must already have been built from the same configuration, as Print assumes.
        /// </summary>
        private void InitialiseConfigPresentationDB(GridControl grid, BandedGridView view, bool refresh_data)
        {
            int max_rsi_inputs;
            int max_rsi_outputs;
            
            ClearConfigGrid(grid, view);
            GetMaxRSIIO(out max_rsi_inputs, out max_rsi_outputs);

            if (refresh_data)
            {
                CreateConfigSchema(max_rsi_inputs, max_rsi_outputs);
                PopulateConfigDB();
            }

            CustomizeConfigGrid(grid, view, max_rsi_inputs, max_rsi_outputs);
        }

        /// <summary>
        /// Removing before adding means repeated calls leave one subscription per view. Removing a
        /// handler that is not subscribed does nothing.
        /// </summary>
        private void PreventGridViewDragging()
        {
            foreach (BaseView bv in view.Grid.ViewCollection)
            {
                // BandedGridView is tested first, because it derives from GridView, and it gets
                // the same handler.
                if (bv is BandedGridView)
                {
                    ((BandedGridView)bv).DragObjectOver -= drag_object_event_handler;
                    ((BandedGridView)bv).DragObjectOver += drag_object_event_handler;
                }
                else if (bv is GridView)
                {
                    ((GridView)bv).DragObjectOver -= drag_object_event_handler;
                    ((GridView)bv).DragObjectOver += drag_object_event_handler;
                }
            }
        }

        /// <summary>
        /// Draws a title on the page for a header link. Each of the three header handlers passes
        /// its own text.
        /// </summary>
        private static void GenerateHeader(CreateAreaEventArgs e, string title)
        {
            e.Graph.StringFormat = new BrickStringFormat(StringAlignment.Center);
            e.Graph.Font = new Font("Tahoma", 14, FontStyle.Bold | FontStyle.Underline);
            e.Graph.BackColor = Color.Transparent;
            RectangleF bounds = new RectangleF(0, 0, e.Graph.ClientPageSize.Width, 50);
            // This draws a 50-unit high title, centred, across the full page width.
            e.Graph.DrawString(title, Color.Black, bounds, DevExpress.XtraPrinting.BorderSide.None);
        }

        private void CreateGridReportConfigHeaderArea(object sender, CreateAreaEventArgs e)
        {
            GenerateHeader(e, resource_manager.GetString("Str_Panel_Configuration"));
        }

        private void CreateGridReportEventLogHeaderArea(object sender, CreateAreaEventArgs e)
        {
            GenerateHeader(e, resource_manager.GetString("Str_Panel_Event_Log"));
        }

        private void CreateGridReportFireLogHeaderArea(object sender, CreateAreaEventArgs e)
        {
            GenerateHeader(e, resource_manager.GetString("Str_Panel_Fire_Log"));
        }

        /// <summary>
        /// Items whose view command is off are removed first, so print_items may be empty and
        /// nothing is printed. The list passed in is changed by this method.
        /// </summary>
        private void Print(List<PrintItem> print_items, PrintDestination print_destination)
        {
            //create the selection
            if (!view.GetViewConfig.Enabled)
                print_items.Remove(PrintItem.prnCONFIG);

            if (!view.GetViewEventLog.Enabled)
                print_items.Remove(PrintItem.prnEVENT_LOG);

            if (!view.GetViewFireLog.Enabled)
                print_items.Remove(PrintItem.prnFIRE_LOG);

            // With the list empty, for example a new document with no data, nothing happens and no
            // dialog opens.
            if (print_items.Count > 0)
            {
                // This array is indexed by the PrintItem value, so its order must match prnCONFIG,
                // prnEVENT_LOG and prnFIRE_LOG.
                CreateAreaEventHandler[] header_area_handlers = new CreateAreaEventHandler[] { CreateGridReportConfigHeaderArea, CreateGridReportEventLogHeaderArea, CreateGridReportFireLogHeaderArea };

                // A new printing system is made on each call, so each printout starts from an
                // empty document.
                CompositeLink cl = new CompositeLink(new PrintingSystem());
                PageFooterArea footer = new PageFooterArea();
                // The same break link object is added after every item, so one instance appears at
                // several places in the link list.
                Link link_break = new Link();
                // One break link is added after each item. The last one is removed below so there
                // is no blank page at the end.
                link_break.CreateDetailArea += new CreateAreaEventHandler(CreateDetailArea);

                Link link_header;
                PrintableComponentLink pc_link;

                for (int i = 0; i < print_items.Count; i++)
                {
                    link_header = new Link();
                    // The handler index is the PrintItem value. For the config and fire log items,
                    // the links are header 0, grid 0, break, header 2, grid 2, break, and removing
                    // the last break below leaves five links.
                    link_header.CreateDetailArea += new CreateAreaEventHandler(header_area_handlers[(int)print_items[i]]);
                    pc_link = new PrintableComponentLink();
                    pc_link.Component = print_grids[(int)print_items[i]];
                    cl.Links.Add(link_header);
                    cl.Links.Add(pc_link);
                    cl.Links.Add(link_break);
                }

                // This drops the last page break. print_items is known to be non-empty here.
                cl.Links.RemoveAt(cl.Links.Count - 1);

                string printing_title;

                // The footer has three parts: empty left, a centre title for the printer only, and
                // page info on the right. For Excel it stays empty.
                if (print_destination != PrintDestination.prdXLS_FILE) //spreadsheets don't have headers or footers
                {
                    // The printed name is the document's file name without folder or extension.
                    printing_title = Path.GetFileNameWithoutExtension(filename);
                    footer.Content.Add("");
                    footer.Content.Add(print_destination == PrintDestination.prdPRINTER ? printing_title : "");
                    // The right part is the printing library's localized page-number text.
                    footer.Content.Add(DevExpress.XtraPrinting.Localization.PreviewLocalizer.GetString(DevExpress.XtraPrinting.Localization.PreviewStringId.PageInfo_Text));
                    footer.LineAlignment = BrickAlignment.Center;
                }

                // Paper is A4, and landscape is set further down, before the document is created.
                cl.PaperKind = System.Drawing.Printing.PaperKind.A4;
                // The footer is attached even for Excel, where it has no content.
                cl.PageHeaderFooter = new PageHeaderFooter(null, footer);

                if (print_items.Contains(PrintItem.prnCONFIG))
                {
                    // Unbound first, because the views of this grid are about to be cleared and
                    // rebuilt.
                    print_grids[(int)PrintItem.prnCONFIG].DataSource = null;
                    print_grids[(int)PrintItem.prnCONFIG].DataMember = null;
                    // refresh_data is false, so the grid is rebuilt on the current db and the
                    // table data is not built again.
                    InitialiseConfigPresentationDB(print_grids[(int)PrintItem.prnCONFIG], print_views[(int)PrintItem.prnCONFIG], false);
                    // Assign copies the settings of the on-screen config view onto the print view.
                    // The band caption is set again below.
                    print_views[(int)PrintItem.prnCONFIG].Assign(view.ConfigView, false);
                    print_views[(int)PrintItem.prnCONFIG].AppearancePrint.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    // The print grid binds to the same db as the screen, so the printout shows the
                    // data last built by OnViewConfig.
                    print_grids[(int)PrintItem.prnCONFIG].DataSource = db;
                    print_grids[(int)PrintItem.prnCONFIG].DataMember = db.Tables[0].TableName;
                    DevExpress.XtraGrid.Views.BandedGrid.GridBand gb = print_views[(int)PrintItem.prnCONFIG].Bands[0];
                    gb.Caption =  resource_manager.GetString("Str_Program") + " " + site.Nodes[0].Configurations[0].Program + "   " + resource_manager.GetString("Str_Configuration_Retrieved") + " " + site.Nodes[0].Configurations[0].Timestamp.ToString() + "   " + resource_manager.GetString("Str_Configuration_Checksum") + " " + site.Nodes[0].Configurations[0].ConfigChecksum.ToString();
                    ((BandedGridView)print_grids[(int)PrintItem.prnCONFIG].LevelTree.Nodes[table_name_str_resource.GetString(TABLE_NAME_RESOURCE_STR[(int)CfgTables.tblRSI])].LevelTemplate).BestFitColumns();

                    // Showing and then hiding the grid makes it build its views, so the link can
                    // print it while it stays hidden.
                    print_grids[(int)PrintItem.prnCONFIG].Visible = true;
                    print_grids[(int)PrintItem.prnCONFIG].Visible = false;
                }

                if (print_items.Contains(PrintItem.prnEVENT_LOG))
                {
                    // FindAll(...)[0] throws if there is no event log. It is reached only when the
                    // ViewEventLog command is on, and that command is on only when such a log
                    // exists.
                    ExLogTO logto = site.Nodes[0].Logs.FindAll(logto0 => logto0.LogType == (byte)LanneNia.Message.EXGetLogStatistics.TLogType.log_EVENTS)[0];
                    // Unbound before the view settings are replaced, then bound straight to the
                    // log's entry list.
                    print_grids[(int)PrintItem.prnEVENT_LOG].DataSource = null;
                    print_grids[(int)PrintItem.prnEVENT_LOG].DataMember = null;
                    // The settings come from the on-screen log view, so the printed columns follow
                    // it.
                    print_views[(int)PrintItem.prnEVENT_LOG].Assign(view.LogView, false);
                    foreach (DevExpress.XtraGrid.Columns.GridColumn gridcol in print_views[(int)PrintItem.prnEVENT_LOG].Columns)
                    {
                        // The print log grids share one memo editor so long text wraps in print.
                        // The event and fire log grids hold the same instance, so the event log grid's
                        // serves both.
                        gridcol.ColumnEdit = print_grids[(int)PrintItem.prnEVENT_LOG].RepositoryItems[0];
                    }
                    print_grids[(int)PrintItem.prnEVENT_LOG].DataSource = logto.Entries;
                    DevExpress.XtraGrid.Views.BandedGrid.GridBand gb = print_views[(int)PrintItem.prnEVENT_LOG].Bands[0];
                    gb.Caption = resource_manager.GetString("Str_Program") + " " + logto.Program + "   " + resource_manager.GetString("Str_Log_Retrieved") + " " + logto.Timestamp.ToString();
                    print_grids[(int)PrintItem.prnEVENT_LOG].Visible = true;
                    print_grids[(int)PrintItem.prnEVENT_LOG].Visible = false;
                }

                if (print_items.Contains(PrintItem.prnFIRE_LOG))
                {
                    // The same steps as the event log, for the first fire log.
                    ExLogTO logto = site.Nodes[0].Logs.FindAll(logto0 => logto0.LogType == (byte)LanneNia.Message.EXGetLogStatistics.TLogType.log_FIRES)[0];
                    print_grids[(int)PrintItem.prnFIRE_LOG].DataMember = null;
                    print_grids[(int)PrintItem.prnFIRE_LOG].DataSource = null;
                    print_views[(int)PrintItem.prnFIRE_LOG].Assign(view.LogView, false);
                    foreach (DevExpress.XtraGrid.Columns.GridColumn gridcol in print_views[(int)PrintItem.prnFIRE_LOG].Columns)
                    {
                        // The fire log print columns use the memo item held by the event log print
                        // grid, which is the instance both grids share.
                        gridcol.ColumnEdit = print_grids[(int)PrintItem.prnEVENT_LOG].RepositoryItems[0];
                    }
                    print_grids[(int)PrintItem.prnFIRE_LOG].DataSource = logto.Entries;
                    DevExpress.XtraGrid.Views.BandedGrid.GridBand gb = print_views[(int)PrintItem.prnFIRE_LOG].Bands[0];
                    gb.Caption = resource_manager.GetString("Str_Program") + " " + logto.Program + "   " + resource_manager.GetString("Str_Log_Retrieved") + " " + logto.Timestamp.ToString();
                    print_grids[(int)PrintItem.prnFIRE_LOG].Visible = true;
                    print_grids[(int)PrintItem.prnFIRE_LOG].Visible = false;
                }

                // Every printout and export is laid out in landscape.
                cl.Landscape = true;
                // CreateDocument runs the header, grid and break links now, so the exports and the
                // dialog below work on the finished document.
                cl.CreateDocument();
            
                switch (print_destination)
                {
                    case PrintDestination.prdPDF_FILE:
                        // The PDF is written with compression on.
                        cl.PrintingSystem.ExportOptions.Pdf.Compressed = true;
                        // The export path takes the .gas file name with a new extension. SaveFile
                        // has already moved this.filename to .gas.
                        cl.PrintingSystem.ExportToPdf(Path.ChangeExtension(filename, ".pdf"));
                        break;

                    case PrintDestination.prdXLS_FILE:
                        cl.PrintingSystem.ExportToXls(Path.ChangeExtension(filename, ".xls"));
                        break;

                    default:
                        // The document is given the file's name without extension before the print
                        // dialog opens.
                        cl.PrintingSystem.Document.Name = Path.GetFileNameWithoutExtension(filename);
                        try
                        {
                            // Errors from the print dialog are ignored on purpose, so a printer
                            // failure does not end the app.
                            cl.PrintingSystem.PrintDlg();
                        }
                        catch
                        { }
                        break;
                }
            }
        }

        /// <summary>
        /// The break link's detail area only inserts a page break, so each printed item starts on a
        /// new page.
        /// </summary>
        private void CreateDetailArea(object sender, CreateAreaEventArgs e)
        {
            ((Link)sender).PrintingSystem.InsertPageBreak(0);
        }

        /// <summary>
        /// A .gas file given on the command line is used if it exists. Otherwise, or if loading
        /// fails, a new empty site is loaded.
        /// </summary>
        private void LoadInitialFile(string[] args)
        {
            // Load the file provided - else if there was a file loaded in the previous session, re-load it, else create a blank one
            string load_file = resource_manager.GetString("Str_New_File");
            // Only the first argument is used. A path that does not exist, or does not end in .gas
            // in any letter case, is ignored, and a new document is made.
            if (args.Length > 0)
            {
                if (File.Exists(args[0]))
                {
                    if (Path.GetExtension(args[0]).ToLower().Equals(".gas"))
                    {
                        load_file = args[0];
                    }
                }
            }

            // If the given file fails to load, a new document is created in its place, so start-up
            // still ends with a site loaded.
            if (!LoadFile(load_file))
            {
                LoadFile(resource_manager.GetString("Str_New_File"));
            }
        }

        private void InitialiseWithRegistrySettings()
        {
            string keyname;
            // With a locale the key is Software\company\locale\title, and without one it is
            // Software\company\title, where title is the entry assembly's title.
            if (locale == null)
                keyname = "Software\\" + company + "\\" + GetApplicationTitle();
            else
                keyname = "Software\\" + company + "\\" + locale + "\\" + GetApplicationTitle();

            registry = new RegistryServices();
            // The key is created before the MRU list is made from this registry object.
            registry.CreateSubKey(keyname);
            // The MRU list holds at most 9 entries, which fits the single-digit &1 to &9 keys.
            mru_files = new Config.Services.MrufList(registry, 9);
        }

        /// <summary>
        /// Creates one hidden grid with a banded main view for each print item and adds it to the
        /// form. The two log grids share one memo editor.
        /// </summary>
        private void InitialisePrintingResources()
        {
            // MAX_PRINT_ITEMS is 3, one slot per PrintItem value.
            print_grids = new GridControl[(int)PrintItem.MAX_PRINT_ITEMS];
            print_views = new BandedGridView[(int)PrintItem.MAX_PRINT_ITEMS];

            for (int i = 0; i < (int)PrintItem.MAX_PRINT_ITEMS; i++)
            {
                print_grids[i] = new GridControl();
                print_grids[i].Visible = false;
                print_views[i] = new BandedGridView(print_grids[i]);
                print_grids[i].ViewCollection.Add(print_views[i]);
                print_grids[i].MainView = print_views[i];
                // The print grids are added to the form hidden. A grid needs a parent before the
                // printing links can render it.
                view.GetControls.Add(print_grids[i]);
            }

            //memo edit for repository
            //can use the same one for both grids
            RepositoryItemMemoEdit repositoryMemo = new RepositoryItemMemoEdit();
            // Added at index 0 of both log grids, which Print reads as RepositoryItems[0].
            print_grids[(int)PrintItem.prnEVENT_LOG].RepositoryItems.Add(repositoryMemo);
            print_grids[(int)PrintItem.prnFIRE_LOG].RepositoryItems.Add(repositoryMemo);
        }

        /// <summary>
        /// Sets up the presenter in a fixed order: view and string resources, registry and MRU
        /// list, commands, print grids, comms, recent-file labels, then the first document.
        /// </summary>
        private void Initialise(IViewMain view, string[] args)
        {
            this.view = view;

            // All string tables are resources embedded in this assembly under the
            // Config.Presenter.Resources names.
            resource_manager = new System.Resources.ResourceManager("Config.Presenter.Resources.ViewPresenter", typeof(ViewMainPresenter).Assembly);
            table_name_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.TableNameStr", typeof(ViewMainPresenter).Assembly);
            in_action_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.InActionStr", typeof(ViewMainPresenter).Assembly);
            out_style_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.OutStyleStr", typeof(ViewMainPresenter).Assembly);
            sounder_mode_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.SounderModeStr", typeof(ViewMainPresenter).Assembly);
            hold_time_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.HoldTimeStr", typeof(ViewMainPresenter).Assembly);
            day_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.DayStr", typeof(ViewMainPresenter).Assembly);
            month_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.MonthStr", typeof(ViewMainPresenter).Assembly);
            order_str_resource = new System.Resources.ResourceManager("Config.Presenter.Resources.OrderStr", typeof(ViewMainPresenter).Assembly);

            // The caption must be set before the item is added to the menu.
            view.GettmiSaveAs.MenuCaption = resource_manager.GetString("Str_Save_As_Title"); //do this before adding to menu
            view.GetPrintAll.MenuCaption = resource_manager.GetString("Str_Print_Choices");

            Console.WriteLine(table_name_str_resource.GetString("Str_Top") + resource_manager.GetString("Str_Save"));

            // Registry setup uses the company and locale from the constructor and creates
            // mru_files, which UpdateMrufList reads.
            InitialiseWithRegistrySettings();
            InitAndBindMainMenuAndToolbars();
            // The print grids are added to the form before any printing, which needs them to have
            // a parent.
            InitialisePrintingResources();
            // Comms and the timer must exist before LoadInitialFile. The MRU list needs cmd_mgr
            // from InitAndBindMainMenuAndToolbars.
            InitialiseComms();
            UpdateMrufList();
            // The file is loaded last, because loading builds views and uses the string resources,
            // commands and MRU list set up above.
            LoadInitialFile(args);
        }
    }
}
