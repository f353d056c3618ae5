/*
 * Drives the main window's transfer commands and unsaved-changes prompts against a PanelStandIn
 * link, all on Gui's single UI thread. Most tests stack a Dialogs, a PanelStandIn and a ViewMain
 * in using blocks, so message boxes are answered from the start and the view is disposed before
 * the panel and the dialog timer. A press waits until its item is enabled. Gui.Pump then runs the
 * message loop until the transfer caption reaches an expected resource text or the 20-second
 * default runs out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Config.View;
using Xunit;

namespace ExConfigTool.Tests
{
    /// <summary>The transfer commands and the unsaved-changes prompts through the window against the panel stand-in.</summary>
    public class PanelWindowTests
    {
        /// <summary>
        /// Looks keys up in the presenter's own resources, so captions are compared with the text
        /// the program itself shows.
        /// </summary>
        static string Text(string key) { return ProgramTests.texts.GetString(key); }

        /// <summary>
        /// Waits for both the transferred caption and an enabled Save, so callers can go on to save
        /// or treat the document as changed.
        /// </summary>
        static void GetConfig(ViewMain view)
        {
            view.Main().GetbbiGetConfig.Press();
            Assert.True(Gui.Pump(() => view.Main().GetlblTransfer.Caption == Text("Str_Config_Transferred") && view.Main().GettsbSave.Enabled));
        }

        [Fact]
        public void GetConfigShowsTheConfigurationThatSavesAndReopensTheSame()
        {
            string path = ProgramTests.Copy("retrieved.gas");
            Gui.Run(() =>
            {
                using (new Dialogs())
                using (PanelStandIn panel = new PanelStandIn())
                {
                    List<string> retrieved;
                    using (ViewMain view = Gui.Start(path))
                    {
                        // Kept from the opened file so the assertion below can show that the
                        // retrieved configuration replaced the first row.
                        string opened_band = view.Main().Grid.Rows()[0];
                        GetConfig(view);
                        retrieved = view.Main().Grid.Rows();
                        Assert.True(opened_band != retrieved[0], opened_band + " / " + retrieved[0]);
                        Assert.Contains(retrieved, row => row.StartsWith("Sounder Delay | 10 Seconds | 0 Seconds | 30 Seconds"));
                        view.Main().GettsbSave.Press();
                        // Save turning disabled again marks the write as done before the file is
                        // reopened and its rows compared.
                        Assert.True(Gui.Pump(() => !view.Main().GettsbSave.Enabled));
                    }
                    using (ViewMain view = Gui.Start(path))
                        Assert.Equal(retrieved, view.Main().Grid.Rows());
                }
            });
        }

        [Fact]
        public void GetEventLogAndGetFireLogShowTheirEntries()
        {
            Gui.Run(() =>
            {
                using (new Dialogs())
                using (PanelStandIn panel = new PanelStandIn())
                using (ViewMain view = Gui.Start())
                {
                    view.Main().GetbbiGetEventLog.Press();
                    // The failure message is the transfer caption, which shows where the transfer
                    // stopped.
                    Assert.True(Gui.Pump(() => view.Main().Title.Text == Text("Str_Event_Log")), view.Main().GetlblTransfer.Caption);
                    Assert.Contains(view.Main().Grid.Rows(), row => row.StartsWith("1 | ") && row.EndsWith("User1 | Man Release Button | Acknowledge"));
                    view.Main().GetbbiGetFireLog.Press();
                    Assert.True(Gui.Pump(() => view.Main().Title.Text == Text("Str_Fire_Log")), view.Main().GetlblTransfer.Caption);
                    Assert.Contains(view.Main().Grid.Rows(), row => row.StartsWith("1 | ") && row.EndsWith("Control Panel | Detection Zone 2 | Alarm 1"));
                }
            });
        }

        [Fact]
        public void CancelTransferStopsItAndKeepsTheEarlierData()
        {
            string path = ProgramTests.Copy("cancelled.gas");
            Gui.Run(() =>
            {
                using (new Dialogs())
                using (PanelStandIn panel = new PanelStandIn(reply_delay_ms: 300))
                using (ViewMain view = Gui.Start(path))
                {
                    List<string> opened = view.Main().Grid.Rows();
                    view.Main().GetbbiGetConfig.Press();
                    view.Main().GetbbiCancelTransfer.Press();
                    Assert.True(Gui.Pump(() => view.Main().GetlblTransfer.Caption == Text("Str_Transfer_Cancelled")));
                    Assert.True(Gui.Pump(() => !view.Main().GetbbiCancelTransfer.Enabled));
                    // The grid still holds the opened file's rows, so nothing from the cancelled
                    // transfer was applied.
                    Assert.Equal(opened, view.Main().Grid.Rows());
                }
            });
        }

        [Fact]
        public void MissingPortAndWrongPasscodeGiveTheirMessages()
        {
            Gui.Run(() =>
            {
                using (Dialogs boxes = new Dialogs())
                using (ViewMain view = Gui.Start())
                {
                    // No PanelStandIn exists yet, so this press yields exactly one message box;
                    // its title is empty, hence the leading ": ".
                    view.Main().GetbbiGetConfig.Press();
                    Assert.Equal(": " + Text("Str_No_USB_Connection"), boxes.Texts.Single());
                    // One byte sequence in the panel's memory text is replaced; with it, the
                    // transfer must end on the wrong-passcode caption and leave the grid hidden.
                    using (PanelStandIn panel = new PanelStandIn("2C 01 00 00 E6 1D", "2C 01 00 00 D2 04"))
                    {
                        view.Main().GetbbiGetConfig.Press();
                        Assert.True(Gui.Pump(() => view.Main().GetlblTransfer.Caption == Text("Str_Wrong_Passcode")));
                        Assert.False(view.Main().Grid.Visible);
                    }
                }
            });
        }

        [Fact]
        public void NewAndExitAskAboutUnsavedChangesAndExitWaitsForTransfers()
        {
            string path = ProgramTests.Copy("changed.gas");
            Gui.Run(() =>
            {
                // Every prompt is first answered Cancel, so New and Exit are both refused while
                // the retrieved data is unsaved.
                using (Dialogs boxes = new Dialogs(DialogResult.Cancel))
                using (PanelStandIn panel = new PanelStandIn(reply_delay_ms: 100))
                using (ViewMain view = Gui.Start(path))
                {
                    GetConfig(view);
                    view.Main().GettsbNew.Press();
                    Assert.Equal("changed - ConfigSetter", view.Text);
                    view.Main().GettmiExit.Press();
                    Assert.True(view.Visible);
                    // There are two save prompts, one from New and one from Exit.
                    Assert.Equal(2, boxes.Texts.FindAll(text => text.EndsWith(Text("Str_Save_Changes_Before_Continuing"))).Count);

                    // Answering No discards the changes, so New goes through and the grid is
                    // hidden.
                    boxes.Answer = DialogResult.No;
                    view.Main().GettsbNew.Press();
                    Assert.Equal("New File - ConfigSetter", view.Text);
                    Assert.False(view.Main().Grid.Visible);

                    // With a 100 ms reply delay the transfer is still running at Exit, which shows
                    // the wait message and keeps the window open until the transfer finishes.
                    view.Main().GetbbiGetConfig.Press();
                    view.Main().GettmiExit.Press();
                    Assert.True(view.Visible);
                    Assert.EndsWith(Text("Str_Wait_For_Comms_To_Finish_Before_Exit"), boxes.Texts[boxes.Texts.Count - 1]);
                    Assert.True(Gui.Pump(() => view.Main().GetlblTransfer.Caption == Text("Str_Config_Transferred")));
                }
            });
        }
    }
}
