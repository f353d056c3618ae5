namespace Communications
{
	using System;
	using System.IO.Ports;
	using System.Linq;

	/// <summary>
	/// Hands out the channel to the panel for a channel type.
	/// </summary>
	public static class CommunicationRouter
	{
		/// <summary>
		/// Returns the USB virtual COM port channel on the named port, or on the first port whose
		/// name marks USB when port is empty; null when no such port is present.
		/// </summary>
		public static ICommunicationChannelSpecification GetChannel(string port, TCommsChannel channel)
		{
			if (String.IsNullOrEmpty(port))
				port = SerialPort.GetPortNames().OrderBy(name => name).FirstOrDefault(IsUsbPort);

			if (port == null)
				return null;

			return new UsbSerialChannel(port);
		}

		/// <summary>
		/// USB serial adapters show up as ttyUSB or ttyACM devices.
		/// </summary>
		static bool IsUsbPort(string name)
		{
			return name.Contains("ttyUSB") || name.Contains("ttyACM");
		}
	}
}
