/*
 * Asks for the size, entry count and current index of the log chosen by TLogType, and decodes the
 * reply as three two-byte little-endian values. The index it reports has the same width as the
 * index that EXGetLogEntry.PrepareToSend writes.
 */
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    public class EXGetLogStatistics
    {
        #region - CONSTANTS -
        public const byte MESSAGE_ID = 0x38;
        public const byte RESPONSE_ID = 0x39;
	    #endregion

	    #region - STRUCTURES -
        /// <summary>
        /// The numeric value of this enum is the single log-type byte sent by both log requests:
        /// log_EVENTS is 0 and log_FIRES is 1.
        /// </summary>
        public enum TLogType
        {
            log_EVENTS,
            log_FIRES,
        }
        #endregion

        #region - FIELDS -
        private ushort log_size;

        public ushort LogSize
        {
            get { return log_size; }
        }

        private ushort log_entries;
        public ushort NoOfEntriesInLog
        {
            get { return log_entries; }
        }

        private ushort log_index;
        public ushort CurrentLogIndex
        {
            get { return log_index; }
        }
        #endregion

        #region - METHODS -

        #region - PUBLIC METHODS -
        public static void PrepareToSend(ref AdvancedPcMessage message, TLogType log_type)
        {
            message.Id = MESSAGE_ID;
            message.ToAddress = 0x01;
            message.SubCommand = 0x00;
            message.Data.WriteByte((byte)log_type);
        }

        public void Receive(MemoryStream ms_data)
        {
            byte[] msg_buffer = ms_data.ToArray();
            ushort index = 0;

            // The reply is six bytes holding size, entries and index, each low byte first; e.g. 00
            // 02 gives 512.
            log_size = msg_buffer[index++];
            log_size |= (ushort)(msg_buffer[index++] << 8);

            log_entries = msg_buffer[index++];
            log_entries |= (ushort)(msg_buffer[index++] << 8);

            log_index = msg_buffer[index++];
            log_index |= (ushort)(msg_buffer[index++] << 8);
        }

        public EXGetLogStatistics()
        {
        }

        public EXGetLogStatistics(MemoryStream data)
        {
            Receive(data);
        }
        #endregion

        #region - PRIVATE METHODS -

        #endregion

        #endregion
    }
}
