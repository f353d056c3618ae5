/*
 * Builds a request for one zone's configuration and decodes the reply into modes, delays, a
 * verification time and four option flags. The requested zone is sent as the single payload byte.
 * The reply carries a zone number in byte 0, and its fixed fields start at offset 22.
 */
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    public class EXZoneConfig
    {
        #region - CONSTANTS -
        public const byte MESSAGE_ID = 0x2A;
        public const byte SUB_CMD = 0x84;
        public const byte RESPONSE_ID = 0x2B;
	    #endregion

	    #region - STRUCTURES -
		/// <summary>
		/// EXSounderConfig also uses MAX_ZONES as its zone count, both to size and to parse its
		/// per-zone arrays.
		/// </summary>
		public enum TZone
		{
			en_ZONE1,
			en_ZONE2,
            en_ZONE3,
			MAX_ZONES
		}

        /// <summary>
        /// These values are enumerated  
        /// </summary>
        public enum TZoneMode
        {
            zm_NOT_USED,
            zm_SDR_ONLY,
            zm_IMMEDIATE,
            zm_DOUBLE_KNOCK,
            zm_TRIPLE_KNOCK
        };
        #endregion

        #region - FIELDS -
        private TZone zone;
        public TZone Zone
        {
            get { return zone; }
        }

        private string text;
        public string Text
        {
            get { return text; }
        }

        private TZoneMode detector_mode;
        public TZoneMode DetectorMode
        {
            get { return detector_mode; }
        }

        private TZoneMode mcp_mode;
        public TZoneMode MCPMode
        {
            get { return mcp_mode; }
        }

        private ushort detector_sdr_delay;
        public ushort DetectorToSdrDelay
        {
            get { return detector_sdr_delay; }
        }

        private ushort mcp_to_sdr_delay;
        public ushort MCPToSdrDelay
        {
            get { return mcp_to_sdr_delay; }
        }

        private byte verification_time;
        public byte VerificationTime
        {
            get { return verification_time; }
        }

        private bool is_barrier_fitted;
        public bool ISBarrierFitted
        {
            get { return is_barrier_fitted; }
        }

        private bool mcp_support;
        public bool MCPSupport
        {
            get { return mcp_support; }
        }

        private bool short_as_alarm;
        public bool TreatShortAsAlarm
        {
            get { return short_as_alarm; }
        }

        private bool non_latch_alarm;
        public bool NonLatchAlarm
        {
            get { return non_latch_alarm; }
        }
        #endregion

        #region - METHODS -

        #region - PUBLIC METHODS -
        /// <summary>
        /// The zone's enum value, 0 to 2, is the only payload byte.
        /// </summary>
        public static void PrepareToSend(ref AdvancedPcMessage message, TZone zone)
        {
            message.Id = MESSAGE_ID;
            message.ToAddress = 0x01;
            message.SubCommand = SUB_CMD;
            message.Data.WriteByte((byte)zone);
        }

        public void Receive(MemoryStream ms_data)
        {
            byte[] msg_buffer = ms_data.ToArray();
            ushort index = 0;

            zone = (TZone)msg_buffer[index];
            // Bytes 1 to 21 are skipped without being read, and Text is set to empty instead of
            // being decoded.
            index += 22;

            text = "";

            // From offset 22 come the detector mode, the MCP mode and two two-byte little-endian
            // delays. The verification time follows at 28 and a flag byte at 29, so the reply
            // needs at least 30 bytes.
            detector_mode = (TZoneMode)msg_buffer[index++];
            mcp_mode = (TZoneMode)msg_buffer[index++];

            // E.g. bytes 2C 01 give a delay of 300.
            detector_sdr_delay = msg_buffer[index++];
            detector_sdr_delay |= (ushort)(msg_buffer[index++] << 8);

            mcp_to_sdr_delay = msg_buffer[index++];
            mcp_to_sdr_delay |= (ushort)(msg_buffer[index++] << 8);

            verification_time = msg_buffer[index++];

            // The flag byte is read in place without advancing index. Bits 0 to 3 are barrier
            // fitted, MCP support, short as alarm and non-latching alarm.
            is_barrier_fitted = ((msg_buffer[index] & 0x01) != 0);
            mcp_support = ((msg_buffer[index] & 0x02) != 0);
            short_as_alarm = ((msg_buffer[index] & 0x04) != 0);
            non_latch_alarm = ((msg_buffer[index] & 0x08) != 0 );
        }

        public EXZoneConfig()
        {
        }

        public EXZoneConfig(MemoryStream data)
        {
            Receive(data);
        }
        #endregion

        #region - PRIVATE METHODS -

        #endregion

        #endregion
    }
}
