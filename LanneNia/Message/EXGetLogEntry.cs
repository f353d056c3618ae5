/*
 * Requests one log record and decodes the 16-byte reply into its source location, state,
 * measurement, analogue value and timestamp. It shares MESSAGE_ID with EXGetLogStatistics, and the
 * two requests differ only in sub command, 0x01 here and 0x00 there. Its request takes the
 * TLogType defined in that class.
 */
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    public class EXGetLogEntry
    {
        #region - CONSTANTS -
        public const byte MESSAGE_ID = 0x38;
        public const byte RESPONSE_ID = 0x39; 
	    #endregion

	    #region - STRUCTURES -

	    #endregion

        #region - FIELDS -
        private byte panel_net_addr;
        public byte PanelNetAddress
        {
            get { return panel_net_addr; }
        }

        private byte src_circuit_no;
        public byte CircuitNo
        {
            get { return src_circuit_no; }
        }

        private byte src_address;
        public byte Address
        {
            get { return src_address; }
        }

        private byte src_sub_address;
        public byte SubAddress
        {
            get { return src_sub_address; }
        }

        private ushort src_zone;
        public ushort Zone
        {
            get { return src_zone; }
        }

        private byte src_state_code;
        public byte State
        {
            get { return src_state_code; }
        }

        private byte src_measurement_code;
        public byte Measurement
        {
            get { return src_measurement_code; }
        }

        private ushort src_analogue_value;
        public ushort AnalogueValue
        {
            get { return src_analogue_value; }
        }

        private System.DateTime src_timestamp;
        public System.DateTime Timestamp
        {
            get { return src_timestamp; }
        }
        #endregion

        #region - METHODS -

        #region - PUBLIC METHODS -
        /// <summary>
        /// Appends three payload bytes: the record index, low byte first, then the log type. E.g.
        /// index 0x0105 of log_FIRES gives 05 01 01. The bytes go after anything already in Data.
        /// </summary>
        public static void PrepareToSend(ref AdvancedPcMessage message, ushort log_index, EXGetLogStatistics.TLogType log_type)
        {
            message.Id = MESSAGE_ID;
            message.ToAddress = 0x01;
            message.SubCommand = 0x01;
            message.Data.WriteByte((byte)log_index);
            message.Data.WriteByte((byte)(log_index >> 8));
            message.Data.WriteByte((byte)log_type);
        }

        public void Receive(MemoryStream ms_data)
        {
            byte[] msg_buffer = ms_data.ToArray();
            ushort index = 0;

            if (msg_buffer.Length < 16)
            {
                index = 0;
            }

            // Fields are read in a fixed order from offset 0; a payload shorter than 16 bytes
            // throws IndexOutOfRangeException once a read passes its end.
            panel_net_addr = msg_buffer[index++];
            src_circuit_no = msg_buffer[index++];

            src_address = msg_buffer[index++];
            src_sub_address = msg_buffer[index++];
            // The zone and the analogue value are two-byte fields, low byte first.
            src_zone = msg_buffer[index++];
            src_zone |= (ushort)(msg_buffer[index++] << 8);

            src_state_code = msg_buffer[index++];
            src_measurement_code = msg_buffer[index++];
            src_analogue_value = msg_buffer[index++];
            src_analogue_value |= (ushort)(msg_buffer[index++] << 8);

            // The seconds are a 32-bit little-endian count from midnight of the base date built
            // below, so 3600 gives one hour past that base; the resulting DateTime has Kind
            // Unspecified.
            uint secs = msg_buffer[index++];
            secs |= (uint)msg_buffer[index++] << 8;
            secs |= (uint)msg_buffer[index++] << 16;
            secs |= (uint)msg_buffer[index++] << 24;

            src_timestamp = new System.DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(secs);
        }

	    public EXGetLogEntry()
        {
        }

        public EXGetLogEntry(MemoryStream data)
        {
            Receive(data);
        }
	    #endregion

	    #region - PRIVATE METHODS -

	    #endregion

        #endregion
    }
}
