/*
 * Names the step at which a channel failed: closing, transmitting or receiving.
 */
namespace Communications
{
	public enum TCommunicationChannelFailure
	{
		CloseConnection,
		Transmit,
		Receive
	}
}
