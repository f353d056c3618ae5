/*
 * Builds one logo-image packet. It sets id 0x34, address 0x01 and sub-command 0x01, then appends a
 * five-byte preamble and count image bytes copied from img_data starting at index. The method
 * writes only to the message passed in and keeps no state of its own.
 */
using System;

namespace LanneNia.Message
{
    public class LogoDetails
    {
        public const byte MESSAGE_ID = 0x34;

        public const byte RESPONSE_ID = 0x35;

        public void PrepareToSend(ref AdvancedPcMessage message, Byte img_packet_no, Byte[] img_data, Int32 index, Byte count)
        {
            message.Id          = MESSAGE_ID;
            message.ToAddress   = 0x01;
            message.SubCommand  = 0x01;

            // Counts the four preamble bytes after this one plus the image bytes. For example,
            // count 100 writes 104. The byte cast wraps when count exceeds 251.
            message.Data.WriteByte((byte)(count + 4));          // count
            message.Data.WriteByte((byte)5);                    // address offset
            message.Data.WriteByte((byte)0);                    // HeaderRow
            message.Data.WriteByte(img_packet_no);              // Packet No
            message.Data.WriteByte((byte)14);                   // Image Start
            // The slice index to index+count-1 must lie inside img_data, or the read throws. A
            // count of 0 writes only the preamble.
            for (Int32 loop = index; loop < (index + count); loop++)
            {
                message.Data.WriteByte(img_data[loop]);         // Image Data
            }
        }
    }
}
