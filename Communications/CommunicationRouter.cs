namespace Communications
{
	using System;
	using System.Collections.Generic;
	using System.IO.Ports;
	using System.Linq;
	using Microsoft.Win32;

	/// <summary>
	/// Hands out the channel to the panel for a channel type.
	/// </summary>
	public static class CommunicationRouter
	{
		/// <summary>
		/// Returns the USB virtual COM port channel on the named port, or on the first USB serial
		/// port in name order when port is empty; null when no such port is present.
		/// </summary>
		public static ICommunicationChannelSpecification GetChannel(string port, TCommsChannel channel)
		{
			if (String.IsNullOrEmpty(port))
				port = UsbPortNames().OrderBy(name => name).FirstOrDefault();

			if (port == null)
				return null;

			return new UsbSerialChannel(port);
		}

		/// <summary>
		/// The ports of USB serial adapters. On Windows these are the COM names that SERIALCOMM lists
		/// for the USB CDC (\Device\USBSER...) and FTDI (\Device\VCP...) drivers, not motherboard
		/// ports (\Device\Serial...); elsewhere they are the ttyUSB and ttyACM devices.
		/// </summary>
		static IEnumerable<string> UsbPortNames()
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return SerialPort.GetPortNames().Where(name => name.Contains("ttyUSB") || name.Contains("ttyACM"));

			using (RegistryKey serial_comm = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM"))
			{
				if (serial_comm == null)
					return Enumerable.Empty<string>();

				return serial_comm.GetValueNames()
					.Where(device => device.StartsWith(@"\Device\USBSER") || device.StartsWith(@"\Device\VCP"))
					.Select(device => serial_comm.GetValue(device) as string).ToList();
			}
		}
	}
}
