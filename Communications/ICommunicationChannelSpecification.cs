/*
 * Declares callback delegate types and a channel interface that opens and closes a connection,
 * transmits bytes and exposes open state, port, presence and channel type. It raises events for
 * transmit completion, received data, failure and closure, and each event has a matching Notify
 * method for raising it.
 */
namespace Communications
{
	using System;

	/// <summary>
	/// Both data delegates pass the owner channel, so one handler shared by several channels can
	/// tell which channel sent the bytes.
	/// </summary>
	public delegate void TOnTxComplete(ICommunicationChannelSpecification owner_channel, byte[] data);
	public delegate void TOnRxReceived(ICommunicationChannelSpecification owner_channel, byte[] data);
	public delegate void TOnChannelFailure(TCommunicationChannelFailure reason);
	public delegate void TOnChannelClosed();

	/// <summary>
	/// Provides a contract for providing Virtual COM port control.
	/// </summary>
	public interface ICommunicationChannelSpecification
	{
		event EventHandler<TOnTxCompleteArgs> OnTxComplete;
		event EventHandler<TOnRxReceivedArgs> OnRxReceived;
		event EventHandler<TOnChannelFailureArgs> OnChannelFailure;
		event EventHandler<TOnChannelClosedArgs> OnChannelClosed;

		bool OpenConnection();
		void CloseConnection();

		void Transmit(byte[] data);

		bool IsOpen { get;  }

		string Port { get;}
		bool Present { get;}
		TCommsChannel ChannelType { get; }

		// Helper fnctions to implement the event delegation pattern
		void NotifyTxComplete(TOnTxCompleteArgs args);
		void NotifyRxReceived(TOnRxReceivedArgs args);
		void NotifyChannelFailure(TOnChannelFailureArgs args);
		void NotifyChannelClosed(TOnChannelClosedArgs args);
	}
}
