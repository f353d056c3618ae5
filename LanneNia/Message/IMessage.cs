using System.IO;

namespace LanneNia.Message
{
    /// <summary>
    /// A message that can be sent/recieved between the panel and a computer
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Process the recieved binary data.
        /// </summary>
        void Receive(MemoryStream data);

        /// <summary>
        /// Write the message data to the sendable buffer
        /// </summary>
        void PrepareToSend(ref AdvancedMessage message);
    }

    /// <summary>
    /// The values are the message Ids on the wire. DOWNLOAD equals 0x2A, the config read Id, and
    /// PANEL_DETAILS_SUMMARY equals 0x2C, the PanelDetails Id.
    /// </summary>
    public enum PacketType
    {
        UPLOAD                  = 40,
        DOWNLOAD                = 42,
		PANEL_DETAILS_SUMMARY   = 44,
        BMS                     = 128
    }
}
