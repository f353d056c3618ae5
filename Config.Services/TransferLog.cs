using Config.Domain;
using Config.TransferObjects;
using LanneNia;
using LanneNia.Message;
using LanneNia.Gateway;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;

namespace Config.Services
{
    /// <summary>
    /// Runs one download of a single log type on a BackgroundWorker; the worker loop is a state
    /// machine driven by comms_state, which the gateway callbacks and the progress handler also
    /// write from outside the loop.
    /// </summary>
    public class TransferLog
    {
        // Delegates for notifying manager that comms state has changed
        public delegate void OnReportProgress(object sender, int progress_percentage, CommsState state, LogTransferStage transfer_stage, ref bool cancel_transfer);
        /// <summary>
        /// Called exactly once per transfer, with the new log on success or null when the transfer
        /// was cancelled or failed, so the caller can clean up either way.
        /// </summary>
        public delegate void OnRetrievalFinished(object sender, ExLogTO new_log);


        // Comms response packets
        private const byte PKT_FAILED_MESSAGE = 200;
        // Comms EX3001 product
        private const byte EX3001_PRODUCT_CODE = 200;
        /// <summary>
        /// Mirrors the 2.01 threshold hard-coded in IsSupportedProduct; changing one without the
        /// other makes them disagree.
        /// </summary>
        private const Single EX3001_MIN_SUPPORTED_VERSION = 2.01f;



        public enum CommsState
        {
            cs_ERROR_BAD_MSG,
            cs_ERROR_NO_RESPONSE,
            /// <summary>
            /// Set by the progress handler when the caller cancels or the product is rejected; the
            /// worker loop then lands in its default case and stops.
            /// </summary>
            cs_CANCELLED,
            cs_UNSUPPORTED_PRODUCT,
            cs_UNSUPPORTED_VERSION,
            cs_SEND_MESSAGE,
            cs_WAITING_FOR_RESPONSE,
            cs_RECEIVED_MESSAGE,
            cs_FINISHED
        }

        // Different stages in the log transfer process
        public enum LogTransferStage { lts_START, lts_PANEL_SUMMARY, lts_LOG_STATISTICS, lts_LOG_ENTRY, lts_STOP };

        // local variables to record the reason for termination
        private Communications.ICommunicationChannelSpecification comms_channel;
        private TransferLog.OnReportProgress on_progress_updated;
        private TransferLog.OnRetrievalFinished on_retrieval_complete;
        private BackgroundWorker bwkTransfer;
        private TransferLog.CommsState comms_state;
        private uint passcode;
        // set with cs_CANCELLED by the progress handler, so the worker can restore a cancel that
        // a later state overwrote
        private volatile bool cancel_requested;


        // create a class to hold all the progress information on the query
        private class TransferProgress
        {
            internal TransferLog.OnReportProgress on_report_progress;
            internal TransferLog.CommsState comms_state;
            internal TransferLog.LogTransferStage transfer_stage;
        }
        private TransferLog.TransferProgress transfer_progress;


        #region Variables and Properties
            // possible replies from comms layer
            private IAdvancedMessage message;

            // variables describing the log to transfer
            private EXGetLogStatistics.TLogType log_type;

            // encapuslate the information about the log required to construct the user interface
            private Queue<MemoryStream> log_data;

            // the logs held by the caller
            private List<ExLogTO> logs;

            // details reported by the panel
            private PanelDetails panel_details;

            // number of entries in the log being transferred
            private ushort items_in_log;
        #endregion

        #region Constructors/Destructors
            public TransferLog()
            {
            }


            // create background worker thread to run export 
            public TransferLog(Communications.ICommunicationChannelSpecification comms_channel, EXGetLogStatistics.TLogType log_type, uint passcode, List<ExLogTO> logs, TransferLog.OnReportProgress on_progress_updated, TransferLog.OnRetrievalFinished on_retrieval_complete)
            {
                // record the delegates
                this.on_progress_updated = on_progress_updated;
                this.on_retrieval_complete = on_retrieval_complete;

                // record the configuration we will use to transfer the log
                this.comms_channel = comms_channel;
                this.log_type = log_type;
                this.passcode = passcode;
                this.logs = logs;

                // make sure that the comms channel is closed
                if (comms_channel.IsOpen == true)
                {
                    // The channel is closed here and reopened by the worker, so each transfer
                    // starts on a fresh connection.
                    comms_channel.CloseConnection();
                }

                // create the queue that will hold all the log data
                log_data = new Queue<MemoryStream>();

                // create the transfer progress
                transfer_progress = new TransferProgress();
                transfer_progress.on_report_progress = on_progress_updated;

                // create a background worker to manage the comms to the panel
                bwkTransfer = new BackgroundWorker();
                bwkTransfer.WorkerReportsProgress = true;
                bwkTransfer.WorkerSupportsCancellation = true;
                bwkTransfer.DoWork += new DoWorkEventHandler(bwkTransfer_DoWork);
                bwkTransfer.ProgressChanged += new ProgressChangedEventHandler(bwkTransfer_ProgressChanged);
                bwkTransfer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwkTransfer_RunWorkerCompleted);

                // run the background process
                bwkTransfer.RunWorkerAsync(transfer_progress);
            }
        #endregion

        #region Destructor
            /// <summary>
            /// Only asks the worker to stop; it does not wait for it or disconnect the gateway.
            /// </summary>
            ~TransferLog()
            {
                try
                {
                    // if we are cleaning up make sure the transfer is terminated first
                    this.bwkTransfer.CancelAsync();
                }
                catch
                {
                    // it might already be cancelled
                }
            }
        #endregion

        #region Private Methods

            private void RemoveOldLogsOfThisType()
            {
                // Walks backwards so RemoveAt does not shift entries that are still to be checked.
                for (int log_ctr = this.logs.Count - 1; log_ctr >= 0; log_ctr--)
                {
                    if (this.logs[log_ctr].LogType == (byte)this.log_type)
                    {
                        this.logs.RemoveAt(log_ctr);
                    }
                }
            }


            private void CreateNewLog(RunWorkerCompletedEventArgs e)
            {
                // Result is null only if DoWork threw; callers reach here only on cs_FINISHED,
                // where the queue holds every received entry.
                Queue<MemoryStream> response_messages = e.Result as Queue<MemoryStream>;

                // create a log object to represent the new log
                ExLogTO new_log = new ExLogTO();
                new_log.Timestamp = DateTime.Now;
                // Taken before the new log is added, so with 3 logs already held the new one gets
                // ID 3, which is its index once appended.
                new_log.LogID = this.logs.Count;	// no of logs, not index

                // each entry message is decoded into a log entry
                EXGetLogEntry entry_msg;

                // EntryId counts down from the total count to 1 and EntryNo from count-1 to 0 in
                // arrival order; with 5 entries the first received gets EntryId 5 and EntryNo 4
                // and the last 1 and 0.
                int entry_number = this.items_in_log;
                int entry_id = entry_number - 1;

                new_log.NodeId = 0;
                new_log.ProductCode = this.panel_details.ProductCode;
                new_log.Program = this.panel_details.PanelSoftwareVersion;
                new_log.LogType = (byte)this.log_type;

                // add the entries to the log
                foreach (MemoryStream response_msg in response_messages)
                {
                    entry_msg = new EXGetLogEntry();
                    entry_msg.Receive(response_msg);

                    ExLogEntryTO entry = new ExLogEntryTO();
                    entry.EntryId = entry_number--;
                    entry.LogId = new_log.LogID;
                    entry.EntryNo = (ushort)entry_id--;    // for sorting purposes
                    entry.NetAddress = entry_msg.PanelNetAddress;

                    entry.CircuitNo = entry_msg.CircuitNo;
                    entry.Address = entry_msg.Address;
                    entry.SubAddress = entry_msg.SubAddress;
                    entry.Zone = entry_msg.Zone;
                    entry.State = entry_msg.State;
                    entry.Measurement = entry_msg.Measurement;
                    entry.AV = entry_msg.AnalogueValue;
                    entry.Timestamp = entry_msg.Timestamp;

                    entry.Origin = ExLogEntry.BuildEventSourceString((ExLogEntry.TEventSource)entry.CircuitNo);
                    entry.Circuit = ExLogEntry.BuildEventInputString((ExLogEntry.TEventSource)entry.CircuitNo, entry.Address);
                    // Trailing NUL characters from the state string are trimmed so they do not
                    // show in the condition text.
                    entry.Condition = ExLogEntry.BuildEventStateString((ExLogEntry.TVisibleState)entry.State).TrimEnd("\0".ToCharArray());

                    new_log.Entries.Add(entry);
                }

                // add a log to our list of logs
                this.logs.Add(new_log);

                return;
            }
        #endregion

        private void bwkTransfer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A worker that ends in any state other than cs_FINISHED keeps the caller's existing
            // logs untouched; old logs are removed only once a full replacement is about to be
            // built.
            if ((e.Cancelled == false) && (this.comms_state == CommsState.cs_FINISHED))
            {
                // remove old logs of this type
                RemoveOldLogsOfThisType();

                // add the new log
                CreateNewLog(e);

                // send the most recent log (the one just added) to the UI
                on_retrieval_complete(sender, this.logs[this.logs.Count - 1]);
            }
            else
            {
                // this just means we need to signal GUI to cleanup because process is complete
                on_retrieval_complete(sender, null);
            }
        }


        private void bwkTransfer_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // retreive the progress data
            TransferProgress transfer_progress = e.UserState as TransferProgress;
            // The callback can set this to true to ask for cancellation.
            bool cancel_transfer = false;

            // invoke the callback to notify the GUI of progress
            transfer_progress.on_report_progress(sender, e.ProgressPercentage, transfer_progress.comms_state, transfer_progress.transfer_stage, ref cancel_transfer);

            // check if the query has been cancelled or if the product is not supported
            if ((cancel_transfer == true) || (transfer_progress.comms_state == CommsState.cs_UNSUPPORTED_PRODUCT) || 
                                                (transfer_progress.comms_state == CommsState.cs_UNSUPPORTED_VERSION))
            {
                // cancel further progress
                this.comms_state = CommsState.cs_CANCELLED;
                this.cancel_requested = true;
            }
        }

        /// <summary>
        /// Expects at least three parts split at dashes and dots: the major version is part 1 and
        /// the digits of part 2 are the minor; any parse failure or missing part returns false.
        /// </summary>
        internal Boolean IsSupportedProduct(String version_string)
        {
            Boolean return_value = true;

            try
            {
                // extract the version number from the string
                // the version string should be of the form: EX3001-2.03Am
                String[] version_string_array = version_string.Split('-', '.');
                String version = version_string_array[1];    // e.g. 2.03Am -> 2
                // Strips all non-digits, so "03Am" becomes "03" and compares as 3; versions below
                // 2.01 are rejected.
                String sub_version = Regex.Replace(version_string_array[2], @"\D", string.Empty);   // e.g. 2.03Am -> 03

                // check if the sub_version is sensible
                if (sub_version != string.Empty)
                {
                    if (Convert.ToInt32(version) < 2) { return_value = false; }
                    else if ((Convert.ToInt32(version) == 2) && (Convert.ToInt32(sub_version) < 1))
                    {
                        return_value = false;
                    }
                }
                else return_value = false;

                return return_value;
            }
            catch { return false; }
        }

        #region Panel Communications

            private void bwkTransfer_DoWork(object sender, DoWorkEventArgs e)
            {
                BackgroundWorker comms_worker = (BackgroundWorker)sender;
                Queue<IAdvancedMessage> request_queue = new Queue<IAdvancedMessage>();
                PanelGateway gateway = new PanelGateway(this.comms_channel);
                int no_of_messages_to_receive = 0;

                // queue up the first batch of messages to send to the panel
                no_of_messages_to_receive = QueuePackets(ref request_queue, this.passcode, this.log_type);
                TransferProgress transfer_progress = e.Argument as TransferProgress;

                // register a delegate for when we have a response
                gateway.OnConnectionLost += this.panel_gateway_OnConnectionLost;
                gateway.OnMessageReceived += this.panel_gateway_OnMessageReceived;

                // change state to waiting for messages
                this.comms_state = CommsState.cs_SEND_MESSAGE;
                transfer_progress.comms_state = this.comms_state;
                transfer_progress.transfer_stage = LogTransferStage.lts_START;

                // report the start of the transfer
                comms_worker.ReportProgress(0, e.Argument);

                // open the connection
                if (this.comms_channel.IsOpen == false) this.comms_channel.OpenConnection();

                try
                {
                    while (comms_worker.CancellationPending == false)
                    {
                        if (this.cancel_requested) this.comms_state = CommsState.cs_CANCELLED;

                        switch (this.comms_state)
                        {
                            case CommsState.cs_SEND_MESSAGE:
                                if (request_queue.Count > 0)
                                {
                                    // move to the next stage of the log transfer
                                    if (transfer_progress.transfer_stage != LogTransferStage.lts_LOG_ENTRY) transfer_progress.transfer_stage++;

                                    // wait for a response, set before sending so that a quick
                                    // reply is not overwritten
                                    this.comms_state = CommsState.cs_WAITING_FOR_RESPONSE;

                                    // send the next message
                                    gateway.AddOutMessage(request_queue.Dequeue());
                                }
                                else
                                {
                                    // last command so we can stop after this
                                    transfer_progress.transfer_stage = LogTransferStage.lts_STOP;

                                    // we have run out of messages to send, so we are finished
                                    this.comms_state = CommsState.cs_FINISHED;
                                }

                                break;

                            case CommsState.cs_WAITING_FOR_RESPONSE:
                                // wait for a response
                                if (comms_worker.CancellationPending == false)
                                    Thread.Sleep(12);
                                break;

                            #region Response Received
                                case CommsState.cs_RECEIVED_MESSAGE:
                                    // update the comms state
                                    transfer_progress.comms_state = this.comms_state;

                                    // check if we can now determine how many messages we will need to process
                                    if (transfer_progress.transfer_stage == LogTransferStage.lts_LOG_STATISTICS)
                                    {
                                        // substitute in the message we really wanted and work out which packets to request
                                        no_of_messages_to_receive = QueueLogEntryRequests(ref request_queue, log_type, this.message);
                                    }

                                    // check if we are supporting this product
                                    else if (transfer_progress.transfer_stage == LogTransferStage.lts_PANEL_SUMMARY)
                                    {
                                        this.panel_details = new PanelDetails(this.message.Data);
                                        if (this.panel_details.ProductCode == EX3001_PRODUCT_CODE)
                                        {
                                            // check that it's a supported version of the software
                                            if (!IsSupportedProduct(this.panel_details.PanelSoftwareVersion))
                                            {
                                                this.comms_state = CommsState.cs_UNSUPPORTED_VERSION;
                                            }
                                        }
                                        else this.comms_state = CommsState.cs_UNSUPPORTED_PRODUCT;
                                    } // else all good

                                    // don't progress if we had a problem
                                    if (this.comms_state == CommsState.cs_RECEIVED_MESSAGE)
                                    {
                                        // update the progress
                                        float progress = (float)log_data.Count / (float)no_of_messages_to_receive * 100;
                                        comms_worker.ReportProgress((int)progress, e.Argument);

                                        // if (user has not cancelled) -> we are ready for the next message
                                        if (this.comms_state != CommsState.cs_CANCELLED) this.comms_state = CommsState.cs_SEND_MESSAGE;
                                    }
                                break;
                            #endregion

                            // Reached for error, cancelled, unsupported and finished states; all of
                            // them report once and request cancellation, which ends the loop.
                            default:
                                // report the error
                                transfer_progress.comms_state = this.comms_state;

                                // finish this worker thread - no point continuing
                                float progress_level = (float)log_data.Count / (float)no_of_messages_to_receive * 100;
                                comms_worker.ReportProgress((int)progress_level, e.Argument);
                                comms_worker.CancelAsync();
                                break;
                        }
                    }
                }
                finally
                {
                    // disconnect the connection, also after an exception in the loop
                    gateway.Disconnect();
                }

                // clear the log if we terminate early
                if (this.comms_state != CommsState.cs_FINISHED)
                {
                    // Partial data is discarded so an interrupted transfer never yields a
                    // half-filled log.
                    log_data.Clear();
                }

                // return whatever data has been recorded
                e.Result = log_data;
            }
            #endregion

        #region Comms Response Methods

            private int QueueLogEntryRequests(ref Queue<IAdvancedMessage> q, EXGetLogStatistics.TLogType log_type, IAdvancedMessage log_stats)
            {
                EXGetLogStatistics stats = new  EXGetLogStatistics(log_stats.Data);
                this.items_in_log = stats.NoOfEntriesInLog;

                // Entries are requested by packet number 1 up to the count, so the panel's newest
                // event is requested first; a count of zero queues nothing and the transfer
                // finishes with an empty log.
                for (ushort entry_no = 0; entry_no < items_in_log; entry_no++)
                {
                    // EX-125x sends out logs with the most recent event first
                    ushort packet_no = (ushort)(1 + entry_no);

                    AdvancedPcMessage msg = new AdvancedPcMessage();
                    EXGetLogEntry.PrepareToSend(ref msg, packet_no, log_type);
                    q.Enqueue(msg);
                }

                return q.Count;
            }

            private int QueuePackets(ref Queue<IAdvancedMessage> q, uint passcode, EXGetLogStatistics.TLogType log_type)
            {
                AdvancedPcMessage msg;

                // queue up a panel summary request (only for connecting)
                msg = new AdvancedPcMessage();
                // The passcode goes only in the first request.
                PanelDetails.PrepareToSend(ref msg, passcode, (byte)TransferInterfaceStatus.PANEL, (byte)TransferDataType.STREAMED);
                q.Enqueue(msg);

                // queue up a statistics summary request
                msg = new AdvancedPcMessage();
                EXGetLogStatistics.PrepareToSend(ref msg, log_type);
                q.Enqueue(msg);

                return q.Count;
            }
        #endregion

        #region Comms Delegate Methods

            private void panel_gateway_OnMessageReceived(object sender, IAdvancedMessage msg)
            {
                // stored before the state changes, so the worker never reads an older message
                this.message = msg;

                // check if we have received a bad packet from the panel
                if (msg.Id == PKT_FAILED_MESSAGE)
                {
                    this.comms_state = CommsState.cs_ERROR_BAD_MSG;
                }
                else
                {
                    // queue up entries as they come along
                    if ((transfer_progress.transfer_stage == LogTransferStage.lts_LOG_ENTRY) && 
                        (msg.Id == EXGetLogEntry.RESPONSE_ID) )
                    {
                        this.log_data.Enqueue(msg.Data);
                    }

                    this.comms_state = CommsState.cs_RECEIVED_MESSAGE;
                }
            }

            private void panel_gateway_OnConnectionLost(object sender)
            {
                this.comms_state = CommsState.cs_ERROR_NO_RESPONSE;
                this.message = null;
            }
        #endregion
    }
}
