namespace Communications
{
	/// <summary>
	/// Specifies the communication channel type
	/// </summary> 
	public enum TCommsChannel
	{
		/// <summary>
		/// Auto leaves the link type to be chosen rather than naming a specific one.
		/// </summary>
		Auto,
		USB_Segger,
		USB_FTDI,
		RS232,
		/// <summary>
		/// The panel's USB virtual COM port, whichever chip drives it.
		/// </summary>
		ccUSB
	}
}
