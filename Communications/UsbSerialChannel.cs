/*
 * Wraps one serial port and turns its writes, reads and errors into events instead of exceptions.
 * OpenConnection opens the port and starts a background reader that polls with 100 ms timed reads
 * until the volatile closing flag is set. CloseConnection sets the flag, waits for the reader,
 * then closes the port.
 */
namespace Communications
{
	using System;
	using System.IO.Ports;
	using System.Threading;

	/// <summary>
	/// The panel's USB virtual COM port. Received bytes are read on a thread of its own, since not
	/// every runtime raises SerialPort.DataReceived.
	/// </summary>
	public class UsbSerialChannel : ICommunicationChannelSpecification
	{
		private const int BAUD_RATE = 115200;

		private readonly SerialPort serial_port;
		private Thread read_thread;
		private volatile bool closing;

		public event EventHandler<TOnTxCompleteArgs> OnTxComplete;
		public event EventHandler<TOnRxReceivedArgs> OnRxReceived;
		public event EventHandler<TOnChannelFailureArgs> OnChannelFailure;
		public event EventHandler<TOnChannelClosedArgs> OnChannelClosed;

		public UsbSerialChannel(string port)
		{
			serial_port = new SerialPort(port, BAUD_RATE, Parity.None, 8, StopBits.One);
			// The timeout lets ReadLoop wake every 100 ms to check the closing flag; there a
			// timeout is not an error.
			serial_port.ReadTimeout = 100;
		}

		public bool IsOpen { get { return serial_port.IsOpen; } }

		public string Port { get { return serial_port.PortName; } }

		public bool Present { get { return Array.IndexOf(SerialPort.GetPortNames(), serial_port.PortName) >= 0; } }

		public TCommsChannel ChannelType { get { return TCommsChannel.ccUSB; } }

		public bool OpenConnection()
		{
			try
			{
				serial_port.Open();
				// A reply to a request of a transfer that was stopped may still wait in the port.
				serial_port.DiscardInBuffer();
				closing = false;
				read_thread = new Thread(ReadLoop);
				read_thread.IsBackground = true;
				read_thread.Start();
			}
			catch (Exception)
			{
				// A failed open is reported as a Receive failure, and the caller gets false from
				// the IsOpen check below.
				NotifyChannelFailure(new TOnChannelFailureArgs(TCommunicationChannelFailure.Receive));
			}

			return serial_port.IsOpen;
		}

		public void CloseConnection()
		{
			closing = true;
			try
			{
				// The reader is not joined from its own thread, which would deadlock when a
				// handler running on it closes the channel. After one second the port is closed
				// whether or not the reader has stopped.
				if (read_thread != null && read_thread != Thread.CurrentThread)
					read_thread.Join(1000);
				if (serial_port.IsOpen)
					serial_port.Close();
				NotifyChannelClosed(new TOnChannelClosedArgs());
			}
			catch (Exception)
			{
				NotifyChannelFailure(new TOnChannelFailureArgs(TCommunicationChannelFailure.CloseConnection));
			}
		}

		public void Transmit(byte[] data)
		{
			try
			{
				serial_port.Write(data, 0, data.Length);
				NotifyTxComplete(new TOnTxCompleteArgs(data));
			}
			catch (Exception)
			{
				NotifyChannelFailure(new TOnChannelFailureArgs(TCommunicationChannelFailure.Transmit));
			}
		}

		private void ReadLoop()
		{
			byte[] buffer = new byte[1024];

			while (!closing)
			{
				try
				{
					int count = serial_port.Read(buffer, 0, buffer.Length);
					if (count > 0)
					{
						// Each event gets its own array of exactly count bytes, because buffer is
						// reused by the next read; a 5-byte read gives a 5-byte array.
						byte[] data = new byte[count];
						Array.Copy(buffer, data, count);
						NotifyRxReceived(new TOnRxReceivedArgs(data));
					}
				}
				catch (TimeoutException)
				{
				}
				catch (Exception)
				{
					if (!closing)
						NotifyChannelFailure(new TOnChannelFailureArgs(TCommunicationChannelFailure.Receive));
					// Any other read error ends the thread. It is reported only when no close is
					// under way, and reading starts again only after a new OpenConnection.
					return;
				}
			}
		}

		public void NotifyTxComplete(TOnTxCompleteArgs args)
		{
			OnTxComplete?.Invoke(this, args);
		}

		/// <summary>
		/// OnRxReceived is raised on the reader thread, not on the thread that opened the channel.
		/// </summary>
		public void NotifyRxReceived(TOnRxReceivedArgs args)
		{
			OnRxReceived?.Invoke(this, args);
		}

		public void NotifyChannelFailure(TOnChannelFailureArgs args)
		{
			OnChannelFailure?.Invoke(this, args);
		}

		public void NotifyChannelClosed(TOnChannelClosedArgs args)
		{
			OnChannelClosed?.Invoke(this, args);
		}
	}
}
