/*
 * Requests setup text and reads the panel name from the reply. PrepareToSend uses the DOWNLOAD
 * packet type (42) as the id and 0x0B as the sub-command, and appends one zero byte. Receive skips
 * the first reply byte and collects characters until a zero byte or the end of data.
 */
using System;
using System.IO;

namespace LanneNia.Message
{
    public class SetupText
    {
        /// <summary>
        /// 'Hidden' message identification
        /// </summary>
        public const byte MessageId = 0x0B;

        /// <summary>
        /// 'Hidden' reply identification
        /// </summary>
        public const byte ResponseId = 0x0C;
        
        public string PanelName { get { return panel_name; } }

        private string panel_name = "";

        public SetupText() { }

        public SetupText(MemoryStream data)
        {
            Receive(data);
        }

        public void PrepareToSend(ref AdvancedPcMessage message)
        {
            // Converting the enum yields its numeric value, 42.
            message.Id = Convert.ToByte(PacketType.DOWNLOAD);
            message.ToAddress = 0x01;
            message.SubCommand = 0x0B;

            // Appended after any bytes already in Data.
            message.Data.WriteByte((byte)0);      // Zone Number 01
        }

        public void Receive(MemoryStream data)
        {
            byte[] tmp = data.ToArray();
            int loop;
            bool end_str = false;

            // Cleared first so repeated Receive calls do not accumulate text.
            panel_name = "";
            // Starts at offset 1. A reply of zero or one byte gives an empty name, and with no
            // zero byte the name runs to the end.
            for (loop = 1; (loop < tmp.Length) && (end_str == false); loop++)
            {
                if (tmp[loop] != 0)
                {
                    panel_name += Convert.ToChar(tmp[loop]);
                }
                else
                {
                    end_str = true;
                }
            }
        }
    }
}
