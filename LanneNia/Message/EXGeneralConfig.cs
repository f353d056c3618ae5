/*
 * Builds the request for the panel's general configuration and decodes the reply into read-only
 * fields. PrepareToSend only sets the header of an existing message and writes no payload. Receive
 * walks the reply with a running index. It reads a little-endian 32-bit timeout, an 18-character
 * service number, one skipped byte, a 32-bit seconds count, a flag byte and an optional trailing
 * version byte. The getters return whatever the last Receive stored, or type defaults before any
 * Receive.
 */
using System;
using System.IO;

namespace LanneNia.Message
{
    public class EXGeneralConfig
    {
        public const byte MESSAGE_ID            = 0x2A;

        public const byte SUB_CMD               = 0x86;

        public const byte RESPONSE_ID           = 0x2B;

        private UInt32 level2_timeout;

        private string service_no;

        private DateTime service_due;

        private bool mute_at_level1;

        private bool earth_fault_inhibited;

        private bool log_normal_state;

        private bool seperate_gas_reset;

        private bool pressure_nc;

        private byte configuration_format_version;

        private byte configuration_defaults_used;

        public UInt32 Level2Timeout { get { return level2_timeout; } }

        public string ServicePhoneNo { get { return service_no; } }

        public DateTime ServiceDue { get { return service_due; } }

        public bool MuteAtLevel1 { get { return mute_at_level1; } }

        public bool EarthFaultInhibited { get { return earth_fault_inhibited; } }

        public bool LogNormalState { get { return log_normal_state; } }

        public bool SeperateGasReset { get { return seperate_gas_reset; } }

        public bool PressureNormallyClosed { get { return pressure_nc; } }

        public byte ConfigurationFormatVersion
        {
            get { return configuration_format_version; }
        }

        public byte ConfigurationDefaultsUsed
        {
            get { return configuration_defaults_used; }
        }
        
        /// <summary>
        /// The message is passed by ref and only its Id, ToAddress and SubCommand are overwritten.
        /// Payload already in Data is left untouched.
        /// </summary>
        public static void PrepareToSend(ref AdvancedPcMessage message)
        {
            message.Id = MESSAGE_ID;

            message.ToAddress = 0x01;

            message.SubCommand = SUB_CMD;
        }

        public void Receive(MemoryStream ms_data)
        {
            // Nineteen slots hold the 18 copied bytes plus a terminating NUL.
            const UInt32 MAX_SERVICE_NUM = 19;

            // The fixed part spans offsets 0–27, so a reply shorter than 28 bytes throws
            // IndexOutOfRangeException partway through. Fields decoded before that point keep
            // their new values.
            byte[] data = ms_data.ToArray();
            UInt16 index = 0;

            char[] tmp_az_data = new char[MAX_SERVICE_NUM];
            UInt32 tmp_ui_data;
            byte tmp_b_data;

            // Offsets 0–3 hold the timeout, least-significant byte first.
            level2_timeout = data[index++];
            level2_timeout |= (UInt32)(data[index++] << 8);
            level2_timeout |= (UInt32)(data[index++] << 16);
            level2_timeout |= (UInt32)(data[index++] << 24);

            for (UInt32 loop = 0; loop < (MAX_SERVICE_NUM - 1); loop++)
            {
                tmp_az_data[loop] = (char)data[index++];
            }
            tmp_az_data[MAX_SERVICE_NUM - 1] = '\0';
            // Trim strips only leading and trailing spaces and NULs, so padding is removed but
            // inner spaces stay.
            service_no = new string(tmp_az_data).Trim(new char[] { ' ', '\0' });
            // Steps over offset 22. The due value starts at offset 23.
            index++;

            tmp_ui_data = data[index++];
            tmp_ui_data |= ((uint)(data[index++]) << 8);
            tmp_ui_data |= ((uint)(data[index++]) << 16);
            tmp_ui_data |= ((uint)(data[index++]) << 24);

            // The value counts seconds from the base moment built here. For example, 86400 lands
            // exactly one day later.
            service_due = new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(tmp_ui_data);

            tmp_b_data = data[index++];
            // Bits 0–4 of offset 27 each map to one flag. The upper three bits are ignored.
            mute_at_level1                      = (0x01 & tmp_b_data) != 0;
            earth_fault_inhibited               = (0x02 & tmp_b_data) != 0;
            log_normal_state                    = (0x04 & tmp_b_data) != 0;
            seperate_gas_reset                  = (0x08 & tmp_b_data) != 0;
            pressure_nc                         = (0x10 & tmp_b_data) != 0;

            // Offset 28 is optional. If it is missing, the two fields keep their earlier values.
            if (index < data.Length)
            {
                tmp_b_data = data[index];
                // The low five bits give the version (0–31) and the top three bits give the
                // defaults value (0–7). For example, 0xA3 gives version 3 and defaults 5.
                configuration_format_version    = Convert.ToByte(tmp_b_data & 0x1F);
                configuration_defaults_used     = Convert.ToByte((tmp_b_data >> 5) & 0x07);
            }
        }

        public EXGeneralConfig() { }

        /// <summary>
        /// Decodes straight away, so the same length rules as Receive apply.
        /// </summary>
        public EXGeneralConfig(MemoryStream data)
        {
            Receive(data);
        }
    }
}
