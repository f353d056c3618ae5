using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Communications;
using Config.Services;
using Config.TransferObjects;
using LanneNia.Message;
using Xunit;

namespace ExConfigTool.Tests
{
    /// <summary>TransferConfig and TransferLog over the real channel against the panel stand-in.</summary>
    public class TransferTests
    {
        const uint PASSCODE = 7654;

        /// <summary>
        /// Constructing TransferConfig is enough to start the transfer; the result arrives only
        /// through the completion callback. Each progress report appends its state and sets
        /// cancel_transfer from the cancel flag, so cancel: true asks to stop at the first report.
        /// The tests below expect a null result when a transfer is refused, cancelled or
        /// unanswered.
        /// </summary>
        static ExConfigTO GetConfig(PanelStandIn panel, List<ExConfigTO> configurations, List<TransferConfig.CommsState> states, uint passcode = PASSCODE, bool cancel = false)
        {
            ExConfigTO result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            new TransferConfig(passcode, panel.Channel(), configurations,
                (object sender, int percent, TransferConfig.CommsState state, TransferConfig.ConfigTransferStage stage, ref bool cancel_transfer) => { states.Add(state); cancel_transfer = cancel; },
                (sender, config) => { result = config; done.Set(); });
            // Blocks the test thread for at most 30 seconds; if the completion callback never sets
            // the event, the test fails here instead of hanging.
            Assert.True(done.WaitOne(30000));
            return result;
        }

        [Fact]
        public void GetConfigDecodesTheMemoryFile()
        {
            List<ExConfigTO> configurations = new List<ExConfigTO>();
            List<TransferConfig.CommsState> states = new List<TransferConfig.CommsState>();
            ExConfigTO config;
            using (PanelStandIn panel = new PanelStandIn())
                config = GetConfig(panel, configurations, states);

            Assert.Equal(TransferConfig.CommsState.cs_FINISHED, states.Last());
            // The decoded object must be the same instance the transfer added to the caller's
            // list, and the only entry in it.
            Assert.Same(config, configurations.Single());
            Assert.Equal("EX3001-2.03Am", config.Program);
            Assert.Equal(0x1234, config.ConfigChecksum);
            Assert.Equal(new ushort[] { 10, 0, 30 }, config.Zones.Select(zone => zone.DetectorToSdrDelay));
            Assert.Equal(new[] { "Zone 1", "Zone 2", "Zone 3" }, config.Zones.Select(zone => zone.Text));
            Assert.Equal(30, config.Extinguishing.ActAutoDelay);
            // The fifth stored passcode equals PASSCODE, the one the transfer itself was started
            // with.
            Assert.Equal(new[] { 1234, 2222, 0, 0, 7654 }, config.Passcodes.Select(passcode => passcode.Passcode));
            Assert.Equal("01234 567890", config.GeneralSettings.ServiceNo);
            Assert.Equal(10, config.DaylightSaving.BackwardMonth);
            // 11 outputs, 6 inputs and 3 sounders on the panel board, 7 RSI units with 3 inputs and 2 outputs.
            Assert.Equal(11 + 7 * 2, config.Outputs.Count);
            Assert.Equal(6 + 7 * 3, config.Inputs.Count);
            Assert.True(config.RSIUnits[0].Active);
            // Single also requires that exactly one output's point carries this description.
            Assert.True(config.Outputs.Single(output => config.Points[output.PointId].Description == "Switched Auxiliary Supply").Invert);
        }

        [Fact]
        public void GetLogReadsEntriesAndReplacesTheLogOfItsType()
        {
            // Two logs are seeded, of types 0 and 1. Afterwards the count is still 2 and the
            // type-0 slot holds the new instance, so a log of the same type is replaced and not
            // appended.
            List<ExLogTO> logs = new List<ExLogTO> { new ExLogTO { LogType = 0 }, new ExLogTO { LogType = 1 } };
            ExLogTO log = null;
            ManualResetEvent done = new ManualResetEvent(false);
            using (PanelStandIn panel = new PanelStandIn())
            {
                new TransferLog(panel.Channel(), EXGetLogStatistics.TLogType.log_EVENTS, PASSCODE, logs,
                    (object sender, int percent, TransferLog.CommsState state, TransferLog.LogTransferStage stage, ref bool cancel_transfer) => { },
                    (sender, new_log) => { log = new_log; done.Set(); });
                Assert.True(done.WaitOne(30000));
            }

            Assert.Equal(2, logs.Count);
            Assert.Same(log, logs.Single(l => l.LogType == 0));
            Assert.Equal("EX3001-2.03Am", log.Program);
            // Entries come back newest first, so entry number 2 sits at index 0.
            Assert.Equal(new ushort[] { 2, 1, 0 }, log.Entries.Select(entry => entry.EntryNo));
            ExLogEntryTO newest = log.Entries[0];
            Assert.Equal(new[] { "Control Panel", "Detection Zone 1", "Alarm 1" }, new[] { newest.Origin, newest.Circuit, newest.Condition });
            Assert.Equal(new DateTime(2026, 12, 2, 14, 5, 40), newest.Timestamp);
            Assert.Equal("RSI-1", log.Entries[2].Origin);
        }

        [Fact]
        public void CancelledTransferKeepsTheEarlierData()
        {
            // The transfer has to leave this pre-existing instance in place when it is cancelled.
            ExConfigTO earlier = new ExConfigTO();
            List<ExConfigTO> configurations = new List<ExConfigTO> { earlier };
            List<TransferConfig.CommsState> states = new List<TransferConfig.CommsState>();
            using (PanelStandIn panel = new PanelStandIn())
                Assert.Null(GetConfig(panel, configurations, states, cancel: true));
            Assert.Contains(TransferConfig.CommsState.cs_CANCELLED, states);
            Assert.Same(earlier, configurations.Single());
        }

        [Theory]
        [InlineData(null, null, 1111u, TransferConfig.CommsState.cs_ERROR_BAD_MSG)]
        [InlineData("-> C8 02 01", "-> 0A 02 01", PASSCODE, TransferConfig.CommsState.cs_UNSUPPORTED_PRODUCT)]
        [InlineData("2D 32 2E 30 33", "2D 31 2E 30 35", PASSCODE, TransferConfig.CommsState.cs_UNSUPPORTED_VERSION)]
        public void RefusedTransfersEndWithTheirStateAndNoConfig(string replace, string by, uint passcode, TransferConfig.CommsState expected)
        {
            List<ExConfigTO> configurations = new List<ExConfigTO>();
            List<TransferConfig.CommsState> states = new List<TransferConfig.CommsState>();
            using (PanelStandIn panel = new PanelStandIn(replace, by))
                Assert.Null(GetConfig(panel, configurations, states, passcode));
            Assert.Contains(expected, states);
            Assert.Empty(configurations);
        }

        [Fact]
        public void PanelThatDoesNotAnswerEndsWithNoResponse()
        {
            List<TransferConfig.CommsState> states = new List<TransferConfig.CommsState>();
            using (PanelStandIn panel = new PanelStandIn(answering: false))
                Assert.Null(GetConfig(panel, new List<ExConfigTO>(), states));
            // The last reported state has to be the no-response one, not merely one of them.
            Assert.Equal(TransferConfig.CommsState.cs_ERROR_NO_RESPONSE, states.Last());
        }

        static string FirstUsbPort()
        {
            // Keeps only names containing ttyUSB or ttyACM, sorts them and takes the first, or
            // null when there are none.
            return SerialPort.GetPortNames().Where(name => name.Contains("ttyUSB") || name.Contains("ttyACM")).OrderBy(name => name).FirstOrDefault();
        }

        [Fact]
        public void RouterOffersTheFirstUsbSerialPortOrNone()
        {
            ICommunicationChannelSpecification channel = CommunicationRouter.GetChannel("", TCommsChannel.ccUSB);
            // With no matching port the router returns a null channel, which is compared here as a
            // null port.
            Assert.Equal(FirstUsbPort(), channel == null ? null : channel.Port);
            using (PanelStandIn panel = new PanelStandIn(answering: false))
            {
                Assert.Contains(PanelStandIn.Port, SerialPort.GetPortNames());
                Assert.Equal(FirstUsbPort(), CommunicationRouter.GetChannel("", TCommsChannel.ccUSB).Port);
            }
        }
    }
}
