/*
 * Opens copies of the sample site file in ViewMain, the way the program starts, and checks the
 * title, grid rows, message boxes, file dialogs, recent-file list and About text. Each window test
 * runs inside Gui.Run with a Dialogs that answers boxes and records their text, so assertions can
 * check exactly which messages appeared. Copy and CopyEdited give each test its own file, and the
 * resource manager here is shared with the other window and report tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Config.Presenter;
using Config.Services;
using Config.View;
using Xunit;

namespace ExConfigTool.Tests
{
    /// <summary>The file, view and window commands through ViewMain and its presenter, as Program starts them.</summary>
    public class ProgramTests
    {
        /// <summary>
        /// Loads the presenter's string resources from its own assembly, so expected texts match
        /// whatever those resources resolve to.
        /// </summary>
        internal static readonly ResourceManager texts = new ResourceManager("Config.Presenter.Resources.ViewPresenter", typeof(ViewMainPresenter).Assembly);

        /// <summary>
        /// Overwrites any earlier copy of the same name in one shared temp folder, so each test
        /// uses a name of its own to avoid touching another test's file.
        /// </summary>
        internal static string Copy(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ex-config-tests");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            File.Copy(Path.Combine("data", "site.gas"), path, true);
            return path;
        }

        /// <summary>
        /// Finds the recent-file label whose Tag is the path; Single throws if there are none or
        /// several.
        /// </summary>
        static AppMenuFileLabel RecentLabel(ViewMain view, string path)
        {
            return view.Main().MrufPanel.Controls.OfType<AppMenuFileLabel>().Single(label => (string)label.Tag == path);
        }

        [Fact]
        public void GasFileOnTheCommandLineShowsItsConfigurationAndLogs()
        {
            Gui.Run(() =>
            {
                using (Dialogs boxes = new Dialogs())
                using (ViewMain view = Gui.Start(Copy("start.gas")))
                {
                    // The title is the file name without its extension, followed by " -
                    // ConfigSetter".
                    Assert.Equal("start - ConfigSetter", view.Text);
                    Assert.Equal(texts.GetString("Str_Configuration"), view.Main().Title.Text);
                    List<string> rows = view.Main().Grid.Rows();
                    Assert.StartsWith("Program EX3001-2-03", rows[0]);
                    Assert.Contains("Detection Zone Settings", rows);
                    Assert.Contains(rows, row => row.StartsWith("Sounder Delay | 10 Seconds | 0 Seconds | 30 Seconds"));
                    Assert.Contains(rows, row => row.StartsWith("Remote Status Indicator (RSI) Settings"));

                    view.Main().GetViewEventLog.Press();
                    Assert.Equal(texts.GetString("Str_Event_Log"), view.Main().Title.Text);
                    Assert.Contains(view.Main().Grid.Rows(), row => row.StartsWith("2 | ") && row.EndsWith("14:05:40 | Control Panel | Detection Zone 1 | Alarm 1"));
                    view.Main().GetViewFireLog.Press();
                    // The second grid row holds the fire log's column headers.
                    Assert.Equal("No. | Date | Time | Origin | Circuit | Condition", view.Main().Grid.Rows()[1]);
                    Assert.Contains(view.Main().Grid.Rows(), row => row.EndsWith("Control Panel | Detection Zone 2 | Alarm 1"));
                    // Opening the file and switching views must raise no message box.
                    Assert.Empty(boxes.Texts);
                }
            });
        }

        [Fact]
        public void RecentFilesReopenAndFailedOpensKeepTheDocument()
        {
            string a = Copy("a.gas");
            string b = Copy("b.gas");
            Gui.Run(() =>
            {
                using (Dialogs boxes = new Dialogs())
                {
                    // Opening b first and then a puts a at &1 and b at &2 in the recent list.
                    Gui.Start(b).Dispose();
                    using (ViewMain view = Gui.Start(a))
                    {
                        Assert.Equal("&1", RecentLabel(view, a).Caption);
                        Assert.Equal("&2", RecentLabel(view, b).Caption);
                        // Reopening b from its label moves it to &1.
                        RecentLabel(view, b).RaiseClick();
                        Assert.Equal("b - ConfigSetter", view.Text);
                        Assert.Equal("&1", RecentLabel(view, b).Caption);

                        // A file of plain text fails to load, and then a deleted file is not
                        // found; both times the window keeps showing b.
                        File.WriteAllText(a, "not a site");
                        RecentLabel(view, a).RaiseClick();
                        File.Delete(a);
                        RecentLabel(view, a).RaiseClick();
                        Assert.Equal("b - ConfigSetter", view.Text);
                        // Each recorded text is title, colon, message, so the part after the first
                        // colon is what gets compared.
                        Assert.Equal(new[] { "File contains invalid data", "File not found" }, boxes.Texts.Select(text => text.Split(':')[1].Trim()));
                    }
                    using (ViewMain view = Gui.Start())
                    {
                        Assert.Equal("New File - ConfigSetter", view.Text);
                        Assert.False(view.Main().Grid.Visible);
                        // A fresh window's recent list no longer shows a, whose file was deleted.
                        Assert.DoesNotContain(view.Main().MrufPanel.Controls.OfType<AppMenuFileLabel>(), label => (string)label.Tag == a);
                    }
                }
            });
        }

        [Fact]
        public void OpenAndSaveAsGoThroughTheFileDialogs()
        {
            string opened = Copy("opened.gas");
            string saved = Path.Combine(Path.GetDirectoryName(opened), "saved-as.gas");
            File.Delete(saved);
            Gui.Run(() =>
            {
                // Dialogs types FileName into whichever file dialog opens and clicks its open or
                // save button, so setting it before each press chooses the path.
                using (Dialogs dialogs = new Dialogs { FileName = opened })
                using (ViewMain view = Gui.Start())
                {
                    view.Main().GettsbOpen.Press();
                    Assert.Equal("opened - ConfigSetter", view.Text);
                    List<string> rows = view.Main().Grid.Rows();

                    dialogs.FileName = saved;
                    view.Main().GettmiSaveAsGas.Press();
                    Assert.Equal("saved-as - ConfigSetter", view.Text);
                    // For file dialogs, Dialogs records the owner's type name, one per press here.
                    Assert.Equal(new[] { "OpenFileDialog", "SaveFileDialog" }, dialogs.Texts);
                    using (ViewMain reopened = Gui.Start(saved))
                        Assert.Equal(rows, reopened.Main().Grid.Rows());
                }
            });
        }

        /// <summary>
        /// A .gas file is gzip-compressed XML; it is read out whole and closed before File.Create
        /// rewrites it with the edited text.
        /// </summary>
        static string CopyEdited(string name, Func<string, string> edit)
        {
            string path = Copy(name);
            string xml;
            using (StreamReader reader = new StreamReader(new GZipStream(File.OpenRead(path), CompressionMode.Decompress)))
                xml = reader.ReadToEnd();
            using (StreamWriter writer = new StreamWriter(new GZipStream(File.Create(path), CompressionMode.Compress)))
                writer.Write(edit(xml));
            return path;
        }

        [Fact]
        public void FileRetrievedByVersionOneIsFlaggedAndShowsUnavailableSettings()
        {
            string path = CopyEdited("old.gas", xml => xml.Replace("<VersionRetrievedBy>1.2.0.0</VersionRetrievedBy>", "<VersionRetrievedBy>1.0.0.0</VersionRetrievedBy>"));

            Gui.Run(() =>
            {
                using (Dialogs boxes = new Dialogs())
                using (ViewMain view = Gui.Start(path))
                {
                    Assert.Contains(boxes.Texts, text => text.EndsWith(texts.GetString("Str_File_Saved_In_Version_1_00")));
                    Assert.Contains("--- | --- | --- | --- | --- | ---", view.Main().Grid.Rows());
                }
            });
        }

        [Fact]
        public void ConfigurationWithoutRsiUnitsIsShown()
        {
            // Singleline lets .* cross lines, and because it is greedy it spans from the first
            // <RSIUnits> to the last </RSIUnits>, leaving an empty element.
            string path = CopyEdited("no-rsi.gas", xml => Regex.Replace(xml, "<RSIUnits>.*</RSIUnits>", "<RSIUnits />", RegexOptions.Singleline));
            Gui.Run(() =>
            {
                using (Dialogs boxes = new Dialogs())
                using (ViewMain view = Gui.Start(path))
                {
                    Assert.Equal("no-rsi - ConfigSetter", view.Text);
                    Assert.Contains("Detection Zone Settings", view.Main().Grid.Rows());
                    Assert.Empty(boxes.Texts);
                }
            });
        }

        [Fact]
        public void AboutNamesCompanyProductVersionAndCopyright()
        {
            Gui.Run(() =>
            {
                using (Dialogs boxes = new Dialogs())
                using (ViewMain view = Gui.Start())
                {
                    view.Main().GettmiAbout.Press();
                    NameValueCollection settings = ConfigurationManager.AppSettings;
                    Assert.Equal(texts.GetString("Str_About") + ": " + settings["Company"] + " " + Application.ProductName + " 1.2.0.0\n\n" + settings["Copyright"], boxes.Texts.Single());
                }
            });
        }

        [Fact]
        public void RecentListPutsTheLatestFirstAndKeepsNine()
        {
            // A test subkey is created before the lists read and write through this registry.
            RegistryServices registry = new RegistryServices();
            registry.CreateSubKey("Software\\ExConfigToolTests\\Recent");
            List<string> files = Enumerable.Range(0, 11).Select(i => Copy("recent" + i + ".gas")).ToList();
            MrufList list = new MrufList(registry, 9);
            // Eleven inserts into a nine-entry list leave 10, 9, ..., 2; inserting 5 again moves
            // it to the front, giving 5, 10, 9, 8, 7, 6, 4, 3, 2.
            files.ForEach(list.InsertItem);
            list.InsertItem(files[5]);

            Assert.Equal(new[] { 5, 10, 9, 8, 7, 6, 4, 3, 2 }.Select(i => files[i]), list.Items);
            File.Delete(files[10]);
            // A list built again from the registry drops the deleted file, leaving eight.
            Assert.DoesNotContain(files[10], new MrufList(registry, 9).Items);
            Assert.Equal(8, new MrufList(registry, 9).Items.Count);
            // Removing the stored MRUF0 value leaves seven.
            registry.DeleteValue("MRUF0");
            Assert.Equal(7, new MrufList(registry, 9).Items.Count);
        }
    }
}
