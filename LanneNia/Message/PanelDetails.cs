/*
 * Builds the panel-details request and decodes the fixed-layout reply into read-only fields.
 * PrepareToSend fills the header and appends a six-byte payload: the 32-bit passcode,
 * least-significant byte first, then two version bytes. Receive reads values at fixed offsets,
 * combining multi-byte values little-endian. It then collects the software version text from
 * offsets 24–38, stopping at the first space. Every Receive overwrites all decoded fields, and the
 * getters return the latest values.
 */
using System;
using System.IO;

namespace LanneNia.Message
{
    public class PanelDetails
    {
        private byte product_code;

        private byte max_line_drivers;

        private byte protocol;

        private UInt16 max_resident_zones;

        private UInt16 max_system_zones;

        private UInt16 max_points;

        private UInt16 points_in_use;

        private byte max_time_clocks;

        private byte max_ringing_styles;

        private UInt16 max_output_rules;

        private UInt16 output_rules_in_use;

        private byte max_users;

        private UInt32 config_checksum;

        private string panel_software_version;
        
        /// <summary>
        /// 'Hidden' message identification
        /// </summary>
        public const byte MessageId     = 0x2C;

        /// <summary>
        /// 'Hidden' reply identification
        /// </summary>
        public const byte ResponseId    = 0x2D;

        /// <summary>
        /// The details asked for: sent as the first selection byte of the request.
        /// </summary>
        public enum DETAIL_SELECTION : byte
        {
            StartPanelInfo = 0x01
        }

        /// <summary>
        /// The log figures asked for: sent as the second selection byte of the request.
        /// </summary>
        public enum LOG_SELECTION : byte
        {
            LogMemoryUsed = 0x01
        }

        public byte ProductCode { get { return product_code; } }

        public byte MaxLineDrivers { get { return max_line_drivers; } }

        public byte Protocol { get { return protocol; } }

        public UInt16 MaxResidentZones { get { return max_resident_zones; } }

        public UInt16 MaxSystemZones { get { return max_system_zones; } }

        public UInt16 MaxPoints { get { return max_points; } }

        public UInt16 PointsInUse { get { return points_in_use; } }

        public byte MaxTimeClocks { get { return max_time_clocks; } }

        public byte MaxRingingStyles { get { return max_ringing_styles; } }

        public UInt16 MaxOutputRules { get { return max_output_rules; } }

        public UInt16 OutputRulesInUse { get { return output_rules_in_use; } }

        public byte MaxUsers { get { return max_users; } }

        public UInt32 ConfigChecksum { get { return config_checksum; } }

        public string PanelSoftwareVersion { get { return panel_software_version; } }

        

        /// <summary>
        /// Static, and it appends to Data. The payload follows whatever is already in the stream.
        /// </summary>
        public static void PrepareToSend( ref AdvancedPcMessage message, UInt32 passcode, byte pc_version1, byte pc_version2)
        {
            message.Id = MessageId;
            message.ToAddress = 0x01;
            message.SubCommand = 0x00;

            // Little-endian split. For example, passcode 0x12345678 is written as 78 56 34 12.
            message.Data.WriteByte((byte)((passcode & 0x0FF)));
            message.Data.WriteByte((byte)((passcode >> 8) & 0xFF));
            message.Data.WriteByte((byte)((passcode >> 16) & 0xFF));
            message.Data.WriteByte((byte)((passcode >> 24) & 0xFF));
            message.Data.WriteByte(pc_version1);
            message.Data.WriteByte(pc_version2);
        }

        public void Receive(MemoryStream data)
        {
            // The fixed fields need 24 bytes. With no space among offsets 24–38, the text loop
            // needs 39 bytes, and a shorter reply throws.
            byte[] tmp = data.ToArray();
            int loop;
            bool end_str = false;

            product_code    = tmp[0];
            max_line_drivers= tmp[1];
            protocol        = tmp[2];

            // High byte shifted over low byte. For example, tmp[3]=0x10 and tmp[4]=0x02 give
            // 0x0210, which is 528.
            max_resident_zones  = Convert.ToUInt16((tmp[4] << 8) + tmp[3]);
            max_system_zones    = Convert.ToUInt16((tmp[6] << 8) + tmp[5]);
            // Offsets 7 and 8 are not read. Max points starts at offset 9.
            max_points          = Convert.ToUInt16((tmp[10] << 8) + tmp[9]);
            points_in_use       = Convert.ToUInt16((tmp[12] << 8) + tmp[11]);
            max_time_clocks     = tmp[13];
            max_ringing_styles  = tmp[14];
            max_output_rules    = Convert.ToUInt16((tmp[16] << 8) + tmp[15]);
            output_rules_in_use = Convert.ToUInt16((tmp[18] << 8) + tmp[17]);
            max_users           = tmp[19];
            // The top byte is widened to UInt32 before shifting so values of 0x80 or more stay
            // positive. Mixing UInt32 with int makes the sum a long, and Convert.ToUInt32 narrows
            // it back.
            config_checksum     = Convert.ToUInt32(((UInt32)tmp[23] << 24) + (tmp[22] << 16) + (tmp[21] << 8) + tmp[20]);

            // Reset first so a second Receive does not append to the old text.
            panel_software_version = "";
            // At most 15 characters are taken. Only a space byte ends the text early, so zero
            // bytes would be appended as characters.
            for (loop = 24; (loop < 39) && (end_str == false); loop++)
            {
                if (tmp[loop] != ' ')
                {
                    // Each byte becomes the char with the same code, so non-ASCII bytes map to
                    // Latin-1 code points.
                    panel_software_version += Convert.ToChar(tmp[loop]);
                }
                else
                {
                    end_str = true;
                }
            }
        }

        public override string ToString()
        {
            // Only the first three reply fields are included.
            return String.Format( "Product Code: {0}, MaxLineDrivers: {1}, Protocol: {2}", product_code, max_line_drivers, protocol);
        }

        public PanelDetails() { }

        /// <summary>
        /// Decodes immediately, with the same length rules as Receive.
        /// </summary>
        public PanelDetails(MemoryStream data)
        {
            Receive(data);
        }
    }
}
