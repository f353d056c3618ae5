/*
 * Reads a fire panel's stored configuration over a communication channel and turns the replies
 * into one ExConfigTO. The constructor starts a BackgroundWorker right away. Its DoWork queues
 * twelve request packets and sends them one at a time. After each send it polls comms_state, which
 * the gateway event handlers set when a reply arrives or the link drops. The first reply is
 * checked for product code and software version. Progress goes to the caller's delegate, which can
 * cancel. On completion the queued replies are decoded in the order they were received, the
 * caller's list is refilled, and the result delegate gets the config, or null if the transfer did
 * not finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LanneNia;
using LanneNia.Message;
using LanneNia.Gateway;
using Communications;
using Config.TransferObjects;
using System.ComponentModel;
using System.Threading;
using System.Resources;

namespace Config.Services
{
    public class TransferConfig
    {
        /// <summary>
        /// The callee can set cancel_transfer to true to stop the transfer. ProgressChanged passes
        /// a fresh false value on every report, so the request has to be made again on each call.
        /// </summary>
        public delegate void OnReportProgress(object sender, int progress_percentage, CommsState state, ConfigTransferStage transfer_stage, ref bool cancel_transfer);
        /// <summary>
        /// The config is null whenever the transfer was cancelled, failed, or was rejected as an
        /// unsupported product or version.
        /// </summary>
        public delegate void OnRetrievedConfig(object sender, ExConfigTO config);

        /// <summary>
        /// A received message with this Id is treated as a bad reply. It moves the worker into
        /// cs_ERROR_BAD_MSG and is never queued for decoding.
        /// </summary>
        private const byte PKT_FAILED_MESSAGE = 0xc8;

        // These are config packet version checks
        private const byte EX3001_PRODUCT_CODE = 0xc8;  // 200
        private const float EX3001_MIN_SUPPORTED_VERSION = 2.01f;

        /// <summary>
        /// The same instance is passed as UserState on every ReportProgress call. The UI-side
        /// handler therefore reads whatever stage and state the worker thread holds at the moment
        /// the handler runs.
        /// </summary>
        class TransferProgress
        {
            internal OnReportProgress on_report_progress;
            internal CommsState comms_state;
            internal ConfigTransferStage transfer_stage;
        }

        public TransferConfig() { }
        /// <summary>
        /// Building the object starts the transfer at once. The caller's configurations list is
        /// kept by reference and is cleared and refilled only when the transfer finishes.
        /// </summary>
        public TransferConfig(uint passcode, ICommunicationChannelSpecification comms_channel, 
                              List<ExConfigTO> configurations, OnReportProgress on_progress_updated, OnRetrievedConfig on_retrieved_config)
        {
            this.on_progress_updated = on_progress_updated;
            this.on_retrieved_config = on_retrieved_config;
            this.passcode = passcode;
            this.comms_channel = comms_channel;

            // Any open connection is closed here, and DoWork opens it again on the worker thread
            // before the first send.
            if (comms_channel.IsOpen)
                comms_channel.CloseConnection();
            this.configurations = configurations;
            // Localized texts for point, zone and RSI descriptions are looked up by key from this
            // resource set.
            resource_manager = new ResourceManager("Config.Services.Resources.TransferConfig", typeof(TransferConfig).Assembly);

            transfer_progress = new TransferProgress();
            transfer_progress.on_report_progress = on_progress_updated;

            rx_msg_q = new Queue<IAdvancedMessage>();

            bwkTransfer = new BackgroundWorker();
            bwkTransfer.WorkerReportsProgress = true;
            bwkTransfer.WorkerSupportsCancellation = true;
            bwkTransfer.DoWork += new DoWorkEventHandler(bwkTransfer_DoWork);
            bwkTransfer.ProgressChanged += new ProgressChangedEventHandler(bwkTransfer_ProgressChanged);
            bwkTransfer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwkTransfer_RunWorkerCompleted);
            bwkTransfer.RunWorkerAsync(transfer_progress);
        }

        // Decode Panel Summary
        private void DecodePanelSummaryPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // Copies only the checksum, product code and software version text from the panel
            // details reply into the config.
            PanelDetails p_msg = new PanelDetails(ae_msg.Data);

            config.ConfigChecksum = (ushort)p_msg.ConfigChecksum;
            config.ProductCode = p_msg.ProductCode;
            config.Program = p_msg.PanelSoftwareVersion;
        }

        // Decode Extinguishing
        private void DecodeExtinguishingPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // The two hold-pulse timings from this packet go into GeneralSettings rather than
            // Extinguishing.
            EXExtinguishingConfig ex_msg = new EXExtinguishingConfig(ae_msg.Data);

            config.Extinguishing.ActAutoDelay = ex_msg.ActivationDelayAuto;
            config.Extinguishing.ActManualDelay = ex_msg.ActivationDelayManual;
            config.Extinguishing.ReleaseDuration = ex_msg.ReleaseDuration;
            config.Extinguishing.TimeBeforeReset = ex_msg.TimeBeforeReset;
            config.Extinguishing.ExtractionTime = ex_msg.ExtractionTime;
            config.Extinguishing.MetronSCLevel = ex_msg.MetronSCLevel;
            config.Extinguishing.HoldMode = ex_msg.HoldMode;
            config.Extinguishing.ActuatorLearnt = ex_msg.ActuatorLearnt;
            config.Extinguishing.ResetInDelay = ex_msg.ResetInDelay;
            config.Extinguishing.FlowDetect = ex_msg.FlowDetect;
            config.Extinguishing.ManualExtractPrompt = ex_msg.ManualExtractPrompt;
            config.GeneralSettings.HoldOnDuration = ex_msg.HoldPulseOnTime;
            config.GeneralSettings.HoldOffDuration = ex_msg.HoldPulseOffTime;
        }

        // Decode Programmable Output
        internal void DecodeOutputPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // Adds one panel point (address 0) and one ExOutputTO per programmable output. The two
            // are linked by PointId, and the pulse timings go into GeneralSettings.
            EXProgOutputConfig ex_prog_output = new EXProgOutputConfig(ae_msg.Data);

            string[] description_strs = { "Str_Onboard_Relay1", "Str_Onboard_Relay2", "Str_Auxiliary_Relay1", "Str_Auxiliary_Relay2", "Str_Auxiliary_Relay3",
            "Str_Auxiliary_Relay4", "Str_Auxiliary_Relay5", "Str_Auxiliary_Relay6", "Str_Auxiliary_Relay7", "Str_Auxiliary_Relay8", "Str_Switched_Auxiliary_Supply" };

            // Add panel point
            ExPointTO point;
            ExOutputTO output;

            // New panel points are numbered after the address-0 points already present. For
            // example, if four such points exist, the first point added here gets sub-address 4 +
            // 0 + 1 = 5. With no earlier panel points, the outputs take sub-addresses from 1
            // upward.
            int pb_count = config.Points.FindAll(pointto => pointto.Address == 0x0).Count;

            // description_strs must hold one text for each TProgOutput value.
            for (int i = 0; i < (int)EXProgOutputConfig.TProgOutput.MAX_PROG_OPS; i++)
            {
                point = new ExPointTO();
                // PointId equals the point's index in config.Points, because every decoder appends
                // right after taking the count. Inputs, outputs, sounders and RSI units refer back
                // to their point through this id.
                point.PointId = config.Points.Count;
                point.ConfigId = config.ConfigId;
                point.Address = 0x00;
                point.SubAddress = (byte)(pb_count + i + 1);
                point.Description = resource_manager.GetString(description_strs[i]);
                config.Points.Add(point);

                output = new ExOutputTO();
                output.PointId = point.PointId;
                // The loop index is cast to the enum to select the matching output entry in the
                // decoded packet.
                output.Style = ex_prog_output.Output[(EXProgOutputConfig.TProgOutput)i].Style;
                output.Invert = ex_prog_output.Output[(EXProgOutputConfig.TProgOutput)i].Inverted;
                config.Outputs.Add(output);
            }

            // General Settings
            config.GeneralSettings.PulseOnDuration = ex_prog_output.PulseOnDuration;
            config.GeneralSettings.PulseOffDuration = ex_prog_output.PulseOffDuration;
            config.GeneralSettings.Pulse1OnDuration = ex_prog_output.Pulse1OnDuration;
            config.GeneralSettings.Pulse1OffDuration = ex_prog_output.Pulse1OffDuration;
        }

        // Decode Programmable Input
        internal void DecodeInputPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // Works like DecodeOutputPacket, but for programmable inputs. It adds one address-0
            // point and one ExInputTO per input, storing only the input's Action as a byte.
            EXProgInputConfig ex_prog_input = new EXProgInputConfig(ae_msg.Data);

            string[] description_strs = { "Str_Input1", "Str_Input2", "Str_Input3", "Str_Input4", "Str_Key_Switch_Input1", "Str_Key_Switch_Input2" };

            // Add panel point
            ExPointTO point;
            ExInputTO input;


            // The count includes the output points when the outputs packet was decoded first.
            // Inputs then continue the sub-address sequence after them.
            int pb_count = config.Points.FindAll(pointto => pointto.Address == 0x0).Count;

            // description_strs must hold one text for each TProgInput value.
            for (int i = 0; i < (int)EXProgInputConfig.TProgInput.MAX_PROG_INPUTS; i++)
            {
                point = new ExPointTO();
                point.PointId = config.Points.Count;
                point.ConfigId = config.ConfigId;
                point.Address = 0x00;
                point.SubAddress = (byte)(pb_count + i + 1);
                point.Description = resource_manager.GetString(description_strs[i]);
                config.Points.Add(point);

                input = new ExInputTO();
                input.PointId = point.PointId;
                input.Action = (byte)ex_prog_input.Input[(EXProgInputConfig.TProgInput)i].Action;
                config.Inputs.Add(input);
            }
        }

        // Decode Sounder
        internal void DecodeSounderPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // Adds one address-0 point per sounder with no description. Each ExSounderTO gets its
            // stage, alarm and silencing settings plus one ExSdrZoneOperationTO per zone-operation
            // entry.
            EXSounderConfig ex_sounder = new EXSounderConfig(ae_msg.Data);

            // Add panel point
            ExPointTO point;
            ExSounderTO sounder;
            ExSdrZoneOperationTO zone_op;
            EXSounderConfig.SounderConfig ex_snd_config;

            // The zone-operation ids run on across all sounders in this packet and start again at
            // 0 for each sounder packet. For example, with two entries per sounder, the second
            // sounder's entries get ids 2 and 3.
            int sdr_op_id = 0;

            int pb_count = config.Points.FindAll(pointto => pointto.Address == 0x0).Count;

            for (int i = 0; i < (int)EXSounderConfig.TSounder.MAX_SOUNDERS; i++)
            {
                point = new ExPointTO();
                point.PointId = config.Points.Count;
                point.ConfigId = config.ConfigId;
                point.Address = 0x00;
                point.SubAddress = (byte)(pb_count + i + 1);
                config.Points.Add(point);

                ex_snd_config = ex_sounder.Sounder[(EXSounderConfig.TSounder)i];

                sounder = new ExSounderTO();
                sounder.PointId = point.PointId;
                sounder.Stage1 = (byte)ex_snd_config.Stage1;
                sounder.Countdown = (byte)ex_snd_config.Countdown;
                sounder.Stage2 = (byte)ex_snd_config.Stage2;
                sounder.SoundAlarm = (byte)ex_snd_config.SoundAlarm;
                sounder.PulseOnHold = ex_snd_config.PulseOnHold;
                sounder.MaySilence = ex_snd_config.MaySilence;
                sounder.SoundOnTest = ex_snd_config.SoundOnTest;
               
                // The number of zone operations comes from the decoded packet's array length, not
                // from a fixed constant.
                for (int j = 0; j < ex_snd_config.ZoneOperation.Length; j++)
                {
                    zone_op = new ExSdrZoneOperationTO();
                    zone_op.ExSdrZoneOperationId = sdr_op_id++;
                    zone_op.PointId = sounder.PointId;
                    zone_op.Operation = (byte)ex_snd_config.ZoneOperation[j];
                    sounder.ZoneOperation.Add(zone_op);
                }
                config.Sounders.Add(sounder);
            }
        }

        // Decode Zone
        private void DecodeZonePacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // Each zone packet describes a single zone, selected by ex_zone.Zone. The panel is
            // asked for three zones, so this method runs once per zone reply.
            EXZoneConfig ex_zone = new EXZoneConfig(ae_msg.Data);

            // Create ZoneTO's
            if (config.Zones.Count < 1)
            {
                // The full list of MAX_ZONES entries is created only on the first zone packet.
                // Later packets fill existing entries by index, and any entry not covered by a
                // received packet keeps its default values.
                for (int i = 0; i < (int)EXZoneConfig.TZone.MAX_ZONES; i++)
                {
                    config.Zones.Add(new ExZoneTO());
                    config.Zones[i].ConfigId = config.ConfigId;
                }
            }

            ExZoneTO zone = config.Zones[(int)ex_zone.Zone];
            // The zone number is one-based. For example, enum index 2 gives Number 3 and a Text
            // made of the localized zone word followed by " 3".
            zone.Number = (ushort)((int)ex_zone.Zone + 1);
            zone.Text = resource_manager.GetString("Str_Zone") + " " + zone.Number.ToString();
            zone.DetectorMode = (ushort)ex_zone.DetectorMode;
            zone.MCPMode = (ushort)ex_zone.MCPMode;
            zone.DetectorToSdrDelay = ex_zone.DetectorToSdrDelay;
            zone.MCPToSdrDelay = ex_zone.MCPToSdrDelay;
            zone.VerifyTime = ex_zone.VerificationTime;
            zone.ISZone = ex_zone.ISBarrierFitted;
            zone.Discriminate = ex_zone.MCPSupport;
            zone.ShortAsAlarm = ex_zone.TreatShortAsAlarm;
            zone.NonLatchAlarm = ex_zone.NonLatchAlarm;
        }

        // Decode Passcode
        private void DecodePasscodePacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // Adds one level-2 ExPasscodeTO per entry in Level2Passcode, then a single level-3
            // entry.
            EXPasscodeConfig ex_passcode = new EXPasscodeConfig(ae_msg.Data);

            ExPasscodeTO passcode;

            foreach (uint p_level2 in ex_passcode.Level2Passcode)
            {
                passcode = new ExPasscodeTO();
                // PasscodeId is the running count of the list, so ids follow the order in which
                // passcodes were appended.
                passcode.PasscodeId = config.Passcodes.Count;
                passcode.ConfigId = config.ConfigId;
                passcode.Level = 2;
                passcode.Passcode = (int)p_level2;
                config.Passcodes.Add(passcode);
            }

            passcode = new ExPasscodeTO();
            passcode.PasscodeId = config.Passcodes.Count;
            passcode.ConfigId = config.ConfigId;
            passcode.Level = 3;
            passcode.Passcode = (int)ex_passcode.Level3Passcode;
            config.Passcodes.Add(passcode);
        }

        // Decode General Settings
        internal void DecodeGeneralSettingsPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // Fills the remaining GeneralSettings fields. The pulse and hold timings are set by
            // the output and extinguishing decoders, so one GeneralSettings object is built from
            // three packets.
            EXGeneralConfig ex_general = new EXGeneralConfig(ae_msg.Data);

            config.GeneralSettings.ConfigId = config.ConfigId;
            config.GeneralSettings.L2Timeout = ex_general.Level2Timeout;
            config.GeneralSettings.ServiceNo = ex_general.ServicePhoneNo;
            config.GeneralSettings.ServiceDue = ex_general.ServiceDue;
            config.GeneralSettings.Level1Mute = ex_general.MuteAtLevel1;
            config.GeneralSettings.InhibitEarthFault = ex_general.EarthFaultInhibited;
            config.GeneralSettings.LogNormals = ex_general.LogNormalState;
            config.GeneralSettings.SeperateGasReset = ex_general.SeperateGasReset;
            config.GeneralSettings.PressureNormallyClosed = ex_general.PressureNormallyClosed;
            config.GeneralSettings.ConfigurationFormatVersion = ex_general.ConfigurationFormatVersion;
            config.GeneralSettings.ConfigurationDefaultsUsed = ex_general.ConfigurationDefaultsUsed;
        }

        // Decode RSI Units
        private void DecodeRSIUnitPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            // For each RSI unit, adds the unit point and ExRSIUnitTO, then the points for its
            // inputs and outputs. The points are interleaved as input 1, output 1, input 2, output
            // 2, input 3.
            EXRSIConfig ex_unit = new EXRSIConfig(ae_msg.Data);

            EXRSIConfig.TRSIUnit ex_rsi_unit;

            // Add panel point
            ExPointTO point;
            ExInputTO input;
            ExOutputTO output;
            ExRSIUnitTO rsi_unit;
            // RSI units take addresses 1 to 7. On each unit, sub-address 0 is the unit itself, 1
            // to 3 are its inputs and 4 and 5 are its outputs.
            for (int i = 0; i < (int)EXRSIConfig.TRSIUnitEnum.rsi_MAX_UNITS; i++)
            {
                point = new ExPointTO();
                point.PointId = config.Points.Count;
                point.Address = (byte)(0x01 + i);
                point.SubAddress = 0x00;
                point.Description = resource_manager.GetString("Str_Rsi_Unit") + " " + point.Address;
                config.Points.Add(point);

                // The unit's settings are looked up by casting the loop index to the unit enum.
                ex_rsi_unit = ex_unit.RSIUnit[(EXRSIConfig.TRSIUnitEnum)i];

                rsi_unit = new ExRSIUnitTO();
                rsi_unit.PointId = point.PointId;
                rsi_unit.Active = ex_rsi_unit.Active;
                rsi_unit.Buzz = ex_rsi_unit.Buzz;
                rsi_unit.TickMute = ex_rsi_unit.TickMute;
                config.RSIUnits.Add(rsi_unit);

                for (int j = 0; j < (int)EXRSIConfig.TRSIProgInput.rsi_MAX_INPUTS; j++)
                {
                    // Inputs
                    point = new ExPointTO();
                    // These points and the unit point above leave ConfigId unset, unlike the panel
                    // points.
                    point.PointId = config.Points.Count;
                    point.Address = (byte)(0x01 + i);
                    point.SubAddress = (byte)(j + 1);
                    point.Description = resource_manager.GetString("Str_Rsi_Unit") + " " + point.Address + " " + resource_manager.GetString("Str_Input") + " " + (j + 1);
                    config.Points.Add(point);

                    input = new ExInputTO();
                    input.PointId = point.PointId;
                    input.Action = (byte)ex_rsi_unit.Input[(EXRSIConfig.TRSIProgInput)j].Action;
                    config.Inputs.Add(input);

                    // A unit has two outputs, so the third pass adds an input only.
                    if (j >= (int)EXRSIConfig.TRSIProgOutput.rsi_MAX_OUTPUTS)
                        continue;

                    // Outputs
                    point = new ExPointTO();
                    point.PointId = config.Points.Count;
                    point.Address = (byte)(0x01 + i);
                    // For example, with j = 1 this gives sub-address 0x03 + 1 + 1 = 5.
                    point.SubAddress = (byte)(0x03 + j + 1);
                    point.Description = resource_manager.GetString("Str_Rsi_Unit") + " " + point.Address + " " + resource_manager.GetString("Str_Output") + " " + (j + 1);
                    config.Points.Add(point);

                    output = new ExOutputTO();
                    output.PointId = point.PointId;
                    output.Style = ex_rsi_unit.Output[(EXRSIConfig.TRSIProgOutput)j].Style;
                    output.Invert = ex_rsi_unit.Output[(EXRSIConfig.TRSIProgOutput)j].Inverted;
                    config.Outputs.Add(output);
                }
            }
        }

        // Decode Day Saving
        private void DecodeDaySavingPacket(ExConfigTO config, AdvancedPcMessage ae_msg)
        {
            EXDaylightSavingConfig ex_daysaving = new EXDaylightSavingConfig(ae_msg.Data);

            config.DaylightSaving.ConfigId = config.ConfigId;
            config.DaylightSaving.ForwardMonth = ex_daysaving.ForwardMonth;
            config.DaylightSaving.BackwardMonth = ex_daysaving.BackwardMonth;
            config.DaylightSaving.Enabled = ex_daysaving.Enabled;
            config.DaylightSaving.ForwardOrder = ex_daysaving.ForwardOrder;
            config.DaylightSaving.ForwardDay = ex_daysaving.ForwardDay;
            config.DaylightSaving.BackwardOrder = ex_daysaving.BackwardOrder;
            config.DaylightSaving.BackwardDay = ex_daysaving.BackwardDay;
        }

        /// <summary>
        /// On a BackgroundWorker this runs on the thread that called RunWorkerAsync when that
        /// thread has a synchronization context. It decodes only when DoWork ended in cs_FINISHED;
        /// every other outcome reports null.
        /// </summary>
        private void bwkTransfer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // After a normal finish, DoWork still reaches its default branch, which calls
            // CancelAsync. It only breaks the loop and never sets e.Cancel, so e.Cancelled stays
            // false and comms_state decides the outcome.
            if (!e.Cancelled && comms_state == CommsState.cs_FINISHED)
            {
                // Clear current configuration
                configurations.Clear();

                ExConfigTO config = new ExConfigTO();

                // The decoded configuration always gets ConfigId 0 and NodeId 0. The decoders copy
                // this ConfigId into the points, zones, passcodes and settings they create.
                config.ConfigId = 0;
                config.NodeId = 0;
                config.Timestamp = DateTime.Now;

                AdvancedPcMessage ae_msg;
                // DoWork sends each request only after the previous reply, so replies sit in
                // request order. Outputs are therefore decoded before inputs and sounders, and
                // take the lowest panel sub-addresses.
                foreach (IAdvancedMessage ia_msg in rx_msg_q)
                {
                    switch (ia_msg.Id)
                    {
                        // Config packet
                        case 0x2b:
                            ae_msg = new AdvancedPcMessage(ia_msg.ToMemoryStream());
                            // Any SubCommand not listed below is skipped without error.
                            switch (ae_msg.SubCommand)
                            {
                                case EXExtinguishingConfig.SUB_CMD:
                                    DecodeExtinguishingPacket(config, ae_msg);
                                    break;
                                case EXProgOutputConfig.SUB_CMD:
                                    DecodeOutputPacket(config, ae_msg);
                                    break;
                                case EXProgInputConfig.SUB_CMD:
                                    DecodeInputPacket(config, ae_msg);
                                    break;
                                case EXSounderConfig.SUB_CMD:
                                    DecodeSounderPacket(config, ae_msg);
                                    break;
                                case EXZoneConfig.SUB_CMD:
                                    DecodeZonePacket(config, ae_msg);
                                    break;
                                case EXPasscodeConfig.SUB_CMD:
                                    DecodePasscodePacket(config, ae_msg);
                                    break;
                                case EXGeneralConfig.SUB_CMD:
                                    DecodeGeneralSettingsPacket(config, ae_msg);
                                    break;
                                case EXRSIConfig.SUB_CMD:
                                    DecodeRSIUnitPacket(config, ae_msg);
                                    break;
                                case EXDaylightSavingConfig.SUB_CMD:
                                    DecodeDaySavingPacket(config, ae_msg);
                                    break;
                            }
                            break;
                        // Panel summary packet
                        case PanelDetails.ResponseId:
                            DecodePanelSummaryPacket(config, new AdvancedPcMessage(ia_msg.ToMemoryStream()));
                            break;
                    }
                }

                // The caller's list ends up holding exactly this one configuration.
                configurations.Add(config);
                on_retrieved_config(sender, config);
            }
            else
                on_retrieved_config(sender, null);
        }

        /// <summary>
        /// Forwards each report to the caller's delegate and turns a caller cancel, or an
        /// unsupported product or version, into a cancel request for the worker loop.
        /// </summary>
        private void bwkTransfer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            TransferProgress progress = e.UserState as TransferProgress;

            bool cancel_transfer = false;

            // The handler's values come from the shared TransferProgress object, not from the
            // percentage alone.
            progress.on_report_progress(sender, e.ProgressPercentage, progress.comms_state, progress.transfer_stage, ref cancel_transfer);

            // Setting both fields matters. The worker may already have moved comms_state on, and
            // cancel_requested makes it switch back to cs_CANCELLED on its next pass.
            if (cancel_transfer || progress.comms_state == CommsState.cs_UNSUPPORTED_PRODUCT || progress.comms_state == CommsState.cs_UNSUPPORTED_VERSION)
            {
                comms_state = CommsState.cs_CANCELLED;
                cancel_requested = true;
            }
        }

        // Check for supported control products
        internal bool IsSupportedProduct(string version_string)
        {
            // Stays true for any major version above 2, with no minor check at all.
            bool supported = true;

            try
            {
                // Expects at least three fields split at '-' and '.'. Field 1 is the major version,
                // and field 2 is the minor version once non-digits are removed. Too few fields or a
                // non-numeric major throws, and the catch returns false.
                string[] b_strs = version_string.Split('-', '.');
                string major_version = b_strs[1];
                string minor_str = Regex.Replace(b_strs[2], @"\D", String.Empty);   // Get rid of any non-digit characters

                // A minor field with no digits counts as unsupported.
                if (minor_str != String.Empty)
                {
                    int major_num = Convert.ToInt32(major_version);
                    // For example, "X-2.01" splits into "X", "2" and "01": major 2 and minor 1 are
                    // supported. "X-2.00" fails the minor check, "X-1.99" fails on the major, and
                    // "X-3.00" passes.
                    if (major_num < 2)
                    {
                        supported = false;
                    }
                    else if (major_num == 2)
                    {
                        if (Convert.ToInt32(minor_str) < 1)
                            supported = false;
                    }
                }

                else
                    supported = false;

                return supported;
            }
            catch
            {
                return false;
            }
        }

        // **Transfer stages**
        // Send packet -> Increment Stage -> Wait for response -> Repeat for end of Stage / SendPacket

        private void bwkTransfer_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. It sends the queued requests one by one and leaves the
            // loop only when cancellation is pending. Finishing, errors, cancelling and
            // unsupported panels all end through the default branch, which calls CancelAsync.
            BackgroundWorker worker = (BackgroundWorker)sender;

            Queue<IAdvancedMessage> panel_tx_queue = new Queue<IAdvancedMessage>();

            PanelGateway panel = new PanelGateway(comms_channel);

            // QueuePackets returns twelve, and this total is the denominator for every progress
            // percentage.
            int packet_count = QueuePackets(ref panel_tx_queue, passcode);

            TransferProgress progress = e.Argument as TransferProgress;

            // The handlers are attached before the connection opens, so the first reply cannot
            // arrive unseen.
            panel.OnConnectionLost += new LanneNia.Gateway.OnConnectionLostEventHandler(panel_gateway_OnConnectionLost);
            panel.OnMessageReceived += new OnMessageReceivedHandler(panel_gateway_OnMessageReceived);
            comms_state = CommsState.cs_SEND_MESSAGE;
            progress.comms_state = comms_state;
            progress.transfer_stage = ConfigTransferStage.cts_START;            
            // The first report is 0 percent, with stage cts_START and state cs_SEND_MESSAGE.
            worker.ReportProgress(0, e.Argument);

            if (!comms_channel.IsOpen)
                comms_channel.OpenConnection();
        
            try
            {
                while (true)
                {
                    if (worker.CancellationPending == true)
                        break;
                    // A cancel that a later state overwrote is restored here.
                    if (cancel_requested)
                        comms_state = CommsState.cs_CANCELLED;

                    float progress_percent;
                    switch (comms_state)
                    {
                        case CommsState.cs_SEND_MESSAGE:
                            // Only one request is outstanding at a time. The next send happens
                            // only after the reply has moved the state back to cs_SEND_MESSAGE.
                            if (panel_tx_queue.Count > 0)    // Still sending packets
                            {
                          
                                // The stage advances once for each packet sent, but the three zone
                                // packets share the zone stage. Starting from cts_START, the first
                                // packet is tagged cts_PANEL_SUMMARY, so the panel details request
                                // must stay first in QueuePackets.
                                if (progress.transfer_stage != ConfigTransferStage.cts_ZONE_CONFIG || ((AdvancedPcMessage)panel_tx_queue.Peek()).SubCommand != EXZoneConfig.SUB_CMD)
                                    progress.transfer_stage = (ConfigTransferStage) (progress.transfer_stage + 1);
                                progress.comms_state = comms_state;
                                // Set before sending, so a quick reply's state is not overwritten.
                                comms_state = CommsState.cs_WAITING_FOR_RESPONSE;
                                panel.AddOutMessage(panel_tx_queue.Dequeue());
                            }
                            else    // No more packets left so indicate we've finished
                            {
                                // cs_FINISHED is not a case of its own. The next pass runs the
                                // default branch, which reports 100 percent with state cs_FINISHED
                                // and then cancels the worker to end the loop.
                                progress.transfer_stage = ConfigTransferStage.cts_STOP;
                                comms_state = CommsState.cs_FINISHED;
                            }
                            break;
                        case CommsState.cs_WAITING_FOR_RESPONSE:
                            // The loop leaves this state only when a gateway event changes
                            // comms_state, or when cancellation or cancel_requested takes effect.
                            if (!worker.CancellationPending)
                                Thread.Sleep(12);  // Don't hog CPU
                            break;
                        case CommsState.cs_RECEIVED_MESSAGE:
                            progress.comms_state = comms_state;

                            // The stage still names the packet whose reply this is, because the
                            // stage is advanced before each send. So this check runs only on the
                            // reply to the panel details request.
                            if(progress.transfer_stage == ConfigTransferStage.cts_PANEL_SUMMARY)
                            {
                                // message is the field set by the receive handler just before it
                                // set cs_RECEIVED_MESSAGE.
                                PanelDetails pd = new PanelDetails(message.Data);
                                if (pd.ProductCode == EX3001_PRODUCT_CODE)
                                {
                                    if(!IsSupportedProduct(pd.PanelSoftwareVersion))
                                        comms_state = CommsState.cs_UNSUPPORTED_VERSION;
                                }
                                else
                                    comms_state = CommsState.cs_UNSUPPORTED_PRODUCT;
                            } 

                            // An unsupported result skips the progress report here. The next pass
                            // then hits the default branch, which reports the unsupported state
                            // and stops the worker.
                            if (comms_state == CommsState.cs_RECEIVED_MESSAGE)
                            {
                                // For example, with 12 packets and 11 still queued after the first
                                // reply, 11 / 12 × 100 is about 91.67. That gives a report of
                                // (int)8.33, so 8 percent. After the last reply the report is 100.
                                progress_percent = ((float)panel_tx_queue.Count / (float)packet_count) * 100.0f;
                                worker.ReportProgress((int)(100.0f - progress_percent), e.Argument);

                                if (comms_state != CommsState.cs_CANCELLED)
                                    comms_state = CommsState.cs_SEND_MESSAGE;
                            }

                            break;

                        // Handles cs_FINISHED, cs_CANCELLED, the two unsupported states and both
                        // error states. Each reports its state once and requests cancellation,
                        // which ends the loop at the top of the next pass.
                        default:
                            progress.comms_state = comms_state;
                            progress_percent = ((float)panel_tx_queue.Count / (float)packet_count) * 100.0f;
                            worker.ReportProgress((int)(100.0f - progress_percent), e.Argument);
                            worker.CancelAsync();                     
                            break;

                    }
                }   
            }
            finally
            {
                // Also after an exception in the loop, so the panel connection is closed.
                panel.Disconnect();
            }

            // Replies from a transfer that did not finish are discarded, so nothing partial can be
            // decoded.
            if(comms_state != CommsState.cs_FINISHED)
                rx_msg_q.Clear();

            e.Result = rx_msg_q;
        }

        ~TransferConfig()
        {
            try
            {
                bwkTransfer.CancelAsync();
            }
            catch
            { }
        }

        /// <summary>
        /// Builds the request sequence: panel details first, which the stage arithmetic and summary
        /// check rely on; then extinguishing, outputs, inputs, sounders, zones 1 to 3, passcodes,
        /// general settings, RSI units and daylight saving. It returns the queue's count.
        /// </summary>
        private int QueuePackets(ref Queue<IAdvancedMessage> q, uint passcode)
        {
            AdvancedPcMessage m;

            m = new AdvancedPcMessage();
            // The passcode is sent only with the panel details request.
            PanelDetails.PrepareToSend(ref m, passcode, (byte)PanelDetails.DETAIL_SELECTION.StartPanelInfo, (byte)PanelDetails.LOG_SELECTION.LogMemoryUsed);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXExtinguishingConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXProgOutputConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXProgInputConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXSounderConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            // Zones are asked for one per packet. The three requests share the cts_ZONE_CONFIG
            // stage in DoWork.
            EXZoneConfig.PrepareToSend(ref m, EXZoneConfig.TZone.en_ZONE1);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXZoneConfig.PrepareToSend(ref m, EXZoneConfig.TZone.en_ZONE2);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXZoneConfig.PrepareToSend(ref m, EXZoneConfig.TZone.en_ZONE3);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXPasscodeConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXGeneralConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXRSIConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            m = new AdvancedPcMessage();
            EXDaylightSavingConfig.PrepareToSend(ref m);
            q.Enqueue(m);

            return q.Count;
        }

        /// <summary>
        /// Every message other than a failed-message reply is queued for decoding, including the
        /// panel details reply.
        /// </summary>
        private void panel_gateway_OnMessageReceived(object sender, IAdvancedMessage msg)
        {
            // The last message is kept for the panel-summary check in DoWork, before the state
            // tells the worker it is there.
            message = msg;

            if (msg.Id == PKT_FAILED_MESSAGE)
                comms_state = CommsState.cs_ERROR_BAD_MSG;
            else
            {
                rx_msg_q.Enqueue(msg);
                comms_state = CommsState.cs_RECEIVED_MESSAGE;
            }
        }

        /// <summary>
        /// A lost connection sets an error state, which the worker loop ends through its default
        /// branch. Clearing message means no stale reply is kept.
        /// </summary>
        private void panel_gateway_OnConnectionLost(object sender)
        {
            comms_state = CommsState.cs_ERROR_NO_RESPONSE;
            message = null;
        }

        /// <summary>
        /// Every state that DoWork does not handle by name ends the transfer through its default
        /// branch. That covers the states before cs_SEND_MESSAGE and also cs_FINISHED.
        /// </summary>
        public enum CommsState
        {
            cs_ERROR_BAD_MSG,
            cs_ERROR_NO_RESPONSE,
            cs_CANCELLED,
            cs_UNSUPPORTED_PRODUCT,
            cs_UNSUPPORTED_VERSION,
            cs_SEND_MESSAGE,
            cs_WAITING_FOR_RESPONSE,
            cs_RECEIVED_MESSAGE,            
            cs_FINISHED
        }

        /// <summary>
        /// The stages are advanced by arithmetic, one per sent packet (one for the three zone
        /// packets), so the enum order is significant.
        /// </summary>
        public enum ConfigTransferStage
        {
            cts_START,
            cts_PANEL_SUMMARY,
            cts_EXT_CONFIG,
            cts_PROG_OUTPUT_CONFIG,
            cts_PROG_INPUT_CONFIG,
            cts_SOUNDER_CONFIG,
            cts_ZONE_CONFIG,
            cts_PASSCODES,
            cts_GEN_SETTINGS,
            cts_RSI_UNITS,
            cts_DAYLIGHT_SAVING,
            cts_STOP            
        }

        private ICommunicationChannelSpecification comms_channel;

        private BackgroundWorker bwkTransfer;
        private OnReportProgress on_progress_updated;
        private OnRetrievedConfig on_retrieved_config;
        /// <summary>
        /// Written by the worker loop, both gateway handlers and the progress handler, and read by
        /// the loop on each pass and by the completion handler.
        /// </summary>
        private CommsState comms_state;
        // Set with cs_CANCELLED by the progress handler.
        private volatile bool cancel_requested;
        private uint passcode;
        private TransferProgress transfer_progress;
        /// <summary>
        /// Holds the most recent reply, or null after a lost connection.
        /// </summary>
        private IAdvancedMessage message;
        /// <summary>
        /// Filled by the receive handler in arrival order. It is cleared when the transfer does not
        /// finish and read by the completion handler for decoding.
        /// </summary>
        private Queue<IAdvancedMessage> rx_msg_q;
        /// <summary>
        /// The caller's own list, passed into the constructor. It is modified in place on success.
        /// </summary>
        private List<ExConfigTO> configurations;
        private ResourceManager resource_manager;
    }
}
