/*
 * Exchanges messages with a device as question and answer: one outgoing message is sent at a time,
 * and the next waits until a valid reply arrives or retries run out. Received bytes go into the
 * packet processor's ring buffer; a packet thread pulls out and checks complete packets, and a
 * message thread hands each to OnMessageReceived. A comms thread sends, and a timer turns a
 * missing reply into a resend or, after three resends, OnConnectionLost. packet_buffer_lock guards
 * the ring, message_in_lock the incoming queue with send state and retry count, and
 * message_out_lock the outgoing queue.
 */
using LanneNia.Comms;
using LanneNia.Message;
using LanneNia.Packet;
using Communications;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Timers;

namespace LanneNia.Gateway
{
    public class PanelGateway
    {
        #region Private members
        private enum CommunicationState
        {
            IDLE = 0,
            RECEIVING,
            RETRYING
        }

        // State constants
        //===========================================================
        private const ushort MAX_MESSAGE_TIMEOUT = 3000;
        /// <summary>
        /// Counts resends after the first attempt, so a message goes out at most four times.
        /// </summary>
        private const ushort MAX_MESSAGE_RETRIES = 3;

        // Object references
        //===========================================================
        private LanneNia.Packet.PacketProcessing packet_processor;
        private Communications.ICommunicationChannelSpecification comms_channel;
        private Thread comms_thread;
        private Thread packet_thread;
        private Thread message_thread;
        private Queue<IAdvancedMessage> message_out_queue;
        private Queue<IAdvancedMessage> message_in_queue;
        /// <summary>
        /// The message in flight, kept between attempts so that RETRYING can resend it.
        /// </summary>
        private IAdvancedMessage next_message;
        private System.Timers.Timer message_timer;
        /// <summary>
        /// IDLE takes a new message, RECEIVING waits for a reply, and RETRYING resends
        /// next_message.
        /// </summary>
        private CommunicationState comms_state;
        private ushort retry_count;
        private object message_out_lock = new Object();
        private object message_in_lock = new Object();
        private object packet_buffer_lock = new Object();
        private int message_count;
        /// <summary>
        /// Volatile so each loop sees the write from Disconnect without a lock.
        /// </summary>
        private volatile bool stopping;
        #endregion

        #region Events
        public event OnConnectionLostEventHandler OnConnectionLost;
        public event OnMessageReceivedHandler OnMessageReceived;
        #endregion

        #region Public properties
        public int Count { get { return message_count; } }
        #endregion

        public PanelGateway(Communications.ICommunicationChannelSpecification comms_channel)
		{
			this.comms_channel = comms_channel;

            message_out_queue = new Queue<IAdvancedMessage>();
            message_in_queue = new Queue<IAdvancedMessage>();
            message_timer = new System.Timers.Timer();
            message_timer.Interval = MAX_MESSAGE_TIMEOUT;
            message_timer.Elapsed += new ElapsedEventHandler(MessageTimeout);
            comms_state = CommunicationState.IDLE;
            retry_count = 0;
            packet_processor = new PacketProcessing();

            comms_channel.OnRxReceived += Comms_channel_OnRxReceived;
			// The threads start last, after the queues, timer and processor they use exist.
			CreateCommsThread();
			CreatePacketThread();
			CreateMessageThread();
        }

        /// <summary>
        /// Runs on the channel's thread; the lock keeps it from writing while the packet thread
        /// finds and removes packets. The ring copies the bytes, and bytes that do not fit are
        /// dropped whole.
        /// </summary>
        private void Comms_channel_OnRxReceived(object sender, TOnRxReceivedArgs e)
        {
            lock(packet_buffer_lock)
            {
                packet_processor.Add(new MemoryStream(e.Data, false));
            }
        }

        /// <summary>
        /// Aborts any thread still running; errors from Abort are ignored.
        /// </summary>
        ~PanelGateway()
        {
            // Stop the threads if they are running
            if (comms_thread.IsAlive)
            {
                try
                {
                    comms_thread.Abort();
                }
                catch
                {
                }
            }

            if (packet_thread.IsAlive)
            {
                try
                {
                    packet_thread.Abort();
                }
                catch
                {
                }
            }

            if (message_thread.IsAlive)
            {
                try
                {
                    message_thread.Abort();
                }
                catch
                {
                }
            }
        }

        private void CreateCommsThread()
        {
            comms_thread = new System.Threading.Thread(new ThreadStart(ProcessComms)); 
            comms_thread.Start();
        }

        private void CreatePacketThread()
        {
            packet_thread = new System.Threading.Thread(new ThreadStart(ProcessPackets));
            packet_thread.Start();
        }

        private void CreateMessageThread()
        {
            message_thread = new System.Threading.Thread(new ThreadStart(ProcessMessages));
            message_thread.Start();
        }
        private void ReceiveCommsData(object sender, MemoryStream buffer)
        {
            lock (packet_buffer_lock)
                packet_processor.Add(buffer);
        }

        /// <summary>
        /// Delivers one queued message per pass, about every 20 ms. The handler runs outside the
        /// lock, so a slow handler does not stall the packet thread.
        /// </summary>
        private void ProcessMessages()
        {
            while (!stopping)
            {
                IAdvancedMessage message;

                lock (message_in_lock)
                {
                    if (message_in_queue.Count > 0)
                        message = message_in_queue.Dequeue();
                    else
                        message = null;
                }

                if (message != null)
                    if (OnMessageReceived != null)
                        OnMessageReceived(this, message);

                if (!stopping)
                    Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Find copies one packet from its SOM through its terminator and moves tail to that SOM;
        /// Remove then releases exactly that many bytes. With no complete packet the copy is empty,
        /// and Remove(0) changes nothing.
        /// </summary>
        private void ProcessPackets()
        {
            while (!stopping)
            {
                AdvancedMessage message;
                MemoryStream buffer;

                lock (packet_buffer_lock)
                {
                    buffer = new MemoryStream();
                    packet_processor.Find(ref buffer);
                    packet_processor.Remove(Convert.ToUInt16(buffer.Length));
                }

                if (buffer.Length > 0)
                {
                    // Strips the SOM and terminator, then restores stuffed bytes, leaving the
                    // message bytes followed by two CRC bytes.
                    packet_processor.UnFrame(ref buffer);
                    packet_processor.UnStuff(ref buffer);

                    // A message holds an id, a three byte header and a two byte CRC
                    if (buffer.Length >= 6 && packet_processor.IsValid(buffer))
                    {
                        // AdvancedMessage drops the last two bytes, the CRC.
                        message = new AdvancedMessage(buffer);

                        lock (message_in_lock)
                        {
                            // Any valid packet ends the wait: the timer stops and the next
                            // outgoing message may go.
                            message_in_queue.Enqueue(message);
                            StopMessageTimer();
                            retry_count = 0;
                            comms_state = CommunicationState.IDLE;
                        }
                    }
                }

                if (!stopping)
                    Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Nothing is sent while the channel is closed, so messages stay queued.
        /// </summary>
        private void ProcessComms()
        {
            while (!stopping)
            {
                if (comms_channel.IsOpen)
                    TransmitNextMessage();

                if (!stopping)
                    Thread.Sleep(10);
            }
        }

        public void AddOutMessage(IAdvancedMessage message)
        {
            lock (message_out_lock)
                message_out_queue.Enqueue(message);
        }

        /// <summary>
        /// In IDLE a new message is dequeued, or next_message becomes null. In RETRYING the switch
        /// leaves next_message as it was, so the same message is sent again. Either way it is
        /// serialised, given a CRC and framed as a question.
        /// </summary>
        private void TransmitNextMessage()
        {
            MemoryStream data_buffer;
            MemoryStream packet_buffer;

			data_buffer = new MemoryStream();
			packet_buffer = new MemoryStream();

			if(comms_state != CommunicationState.RECEIVING)
			{
				lock (message_out_lock)
				{
					switch (comms_state)
					{
						case CommunicationState.IDLE:
							if (message_out_queue.Count > 0)
							{
								next_message = message_out_queue.Dequeue();
							}
							else
								next_message = null;

							break;
					}

					if (next_message != null)
					{
						data_buffer = next_message.ToMemoryStream();
						packet_processor.CreatePacket(data_buffer, ref packet_buffer, PacketProcessing.MessageType.qa_QUESTION);
						// Waiting before sending, so an answer that comes at once ends this wait.
						comms_state = CommunicationState.RECEIVING;
						StartMessageTimer();
						comms_channel.Transmit(packet_buffer.ToArray());
					}
				}
			}
        }

        private void MessageTimeout(System.Object source, ElapsedEventArgs e)
        {
            // No message response received within the allotted time

            // Stop the timer
            StopMessageTimer();

            // Under the packet thread's lock, so an answer parsed meanwhile, which has already
            // ended the wait, is neither resent nor reported lost.
            lock (message_in_lock)
            {
                if (comms_state != CommunicationState.RECEIVING)
                    return;

                // E.g. timeouts with retry_count 0, 1 and 2 each lead to a resend; the fourth,
                // with retry_count 3, resets the connection.
                if(retry_count < MAX_MESSAGE_RETRIES)
                {
                    // Retry sending the message
                    // Increment the retries count so that it is not retried forever
                    retry_count++;
                    comms_state = CommunicationState.RETRYING;
                }
                else
                {
                    // Panel communication failed
                    // Reset the connection
                    ResetConnection();
                }
            }
        }

        /// <summary>
        /// Runs under message_in_lock from MessageTimeout, so OnConnectionLost handlers run while
        /// the packet thread cannot queue replies. next_message stays set, but IDLE replaces it on
        /// the next pass.
        /// </summary>
        private void ResetConnection()
        {
            // Reset the state so that the connection can be re-attempted
            comms_state = CommunicationState.IDLE;
            retry_count = 0;

            // Raise a communication failed event
            if (OnConnectionLost != null)
                OnConnectionLost(this);
        }

        /// <summary>
        /// Enabling starts the countdown, and Elapsed is raised on a pool thread.
        /// </summary>
        private void StartMessageTimer()
        {
            message_timer.Enabled = true;
        }

        private void StopMessageTimer()
        {
            message_timer.Enabled = false;
        }

        /// <summary>
        /// Threads notice stopping after their current pass and sleep, then exit; they are not
        /// joined.
        /// </summary>
        private void RequestStop()
        {
            message_timer.Enabled = false;
            comms_channel.CloseConnection();
            stopping = true;
        }

        public void Disconnect()
        {
            RequestStop();
        }
    }
}
