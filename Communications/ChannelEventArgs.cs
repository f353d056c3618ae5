namespace Communications
{
	using System;

	/// <summary>
	/// Raised after a buffer has been written to the link.
	/// </summary>
	public class TOnTxCompleteArgs : EventArgs
	{
		public TOnTxCompleteArgs(byte[] data) { Data = data; }

		public byte[] Data { get; private set; }
	}

	/// <summary>
	/// Raised with the bytes taken from the link by one read.
	/// </summary>
	public class TOnRxReceivedArgs : EventArgs
	{
		public TOnRxReceivedArgs(byte[] data) { Data = data; }

		public byte[] Data { get; private set; }
	}

	/// <summary>
	/// Raised when an operation on the link fails.
	/// </summary>
	public class TOnChannelFailureArgs : EventArgs
	{
		public TOnChannelFailureArgs(TCommunicationChannelFailure reason) { Reason = reason; }

		public TCommunicationChannelFailure Reason { get; private set; }
	}

	/// <summary>
	/// Raised when the link has been closed.
	/// </summary>
	public class TOnChannelClosedArgs : EventArgs
	{
	}
}
