using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Communications;
using Xunit;

namespace ExConfigTool.Tests
{
    /// <summary>
    /// The panel stand-in on a USB-named pseudo-terminal, as stubs/panel/start-panel.sh starts it;
    /// the memory file's text can be changed by a replacement, and the panel program left out.
    /// </summary>
    sealed class PanelStandIn : IDisposable
    {
        public const string Port = "/dev/ttyUSB63";
        private readonly Process socat;
        private readonly Process panel;
        private readonly string panel_end;

        public PanelStandIn(string replace = null, string by = null, bool answering = true, int reply_delay_ms = 0)
        {
            panel_end = Path.Combine(Path.GetTempPath(), "ex3001-test-panel");
            string memory = Path.Combine(Path.GetTempPath(), "ex3001-test-memory.txt");
            string text = File.ReadAllText("memory.txt");
            File.WriteAllText(memory, replace == null ? text : text.Replace(replace, by));
            File.Delete(Port);
            File.Delete(panel_end);

            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + panel_end) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(panel_end)); i++)
                Thread.Sleep(50);
            if (answering)
            {
                panel = Process.Start(new ProcessStartInfo("mono", "PanelStandIn.exe " + panel_end + " " + memory + " " + reply_delay_ms) { UseShellExecute = false, RedirectStandardOutput = true });
                // The panel says when it has its end of the link open.
                panel.StandardOutput.ReadLine();
            }
        }

        public ICommunicationChannelSpecification Channel()
        {
            return CommunicationRouter.GetChannel(Port, TCommsChannel.ccUSB);
        }

        /// <summary>Ends both programs; socat removes its links when it is asked to end.</summary>
        public void Dispose()
        {
            foreach (Process process in new[] { panel, socat })
            {
                if (process != null && !process.HasExited)
                {
                    Process.Start("kill", process.Id.ToString()).WaitForExit();
                    process.WaitForExit();
                }
            }
        }
    }
}
