/*
 * Reads the panel's passcodes from one configuration reply. PrepareToSend stamps the request with
 * the message id, panel address 1 and sub-command 0x85. Receive, or the MemoryStream constructor,
 * then replaces the level 2 list and the level 3 code. The list instance is kept for the life of
 * the object and refilled on every Receive.
 */
using System.Collections.Generic;
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    /// <summary>
    /// Decodes four level 2 passcodes followed by one level 3 passcode, each a little-endian 32-bit
    /// value, 20 bytes in all.
    /// </summary>
    public class EXPasscodeConfig
    {
        #region - CONSTANTS -
        public const byte MESSAGE_ID = 0x2A;
        public const byte SUB_CMD = 0x85;
        public const byte RESPONSE_ID = 0x2B;
        /// <summary>
        /// Both the loop count and the level 3 offset of 16 follow from this value.
        /// </summary>
        public const byte MAX_LEVEL2_PASSCODES = 4;
	    #endregion

	    #region - STRUCTURES -

	    #endregion

        #region - FIELDS -
        /// <summary>
        /// The property hands out this same list, so a caller's reference sees the codes replaced
        /// by a later Receive.
        /// </summary>
        private List<uint> level2_codes = new List<uint>();
        public List<uint> Level2Passcode
        {
            get { return level2_codes; }
        }

        private uint level3_code;
        public uint Level3Passcode
        {
            get { return level3_code; }
        }
        #endregion

        #region - METHODS -

        #region - PUBLIC METHODS -
        public static void PrepareToSend(ref AdvancedPcMessage message)
        {
            message.Id = MESSAGE_ID;
            message.ToAddress = 0x01;
            message.SubCommand = SUB_CMD;
        }

        public void Receive(MemoryStream ms_data)
        {
            byte[] msg_buffer = ms_data.ToArray();
            ushort index = 0;

            uint code = 0;

            // Clearing first stops repeated Receive calls from appending past four codes; a reply
            // shorter than 20 bytes throws after this, leaving the list partly filled.
            level2_codes.Clear();
            for (uint l2 = 0; l2 < MAX_LEVEL2_PASSCODES; l2++)
            {
                // Bytes 00 01 00 00 give 256.
                code = msg_buffer[index++];
                code |= (uint)msg_buffer[index++] << 8;
                code |= (uint)msg_buffer[index++] << 16;
                code |= (uint)msg_buffer[index++] << 24;

                level2_codes.Add(code);
            }

            // The level 3 code follows the four level 2 codes and is read little-endian in the
            // same way.
            level3_code = msg_buffer[index++];
            level3_code |= (uint)msg_buffer[index++] << 8;
            level3_code |= (uint)msg_buffer[index++] << 16;
            level3_code |= (uint)msg_buffer[index++] << 24;
        }

        public EXPasscodeConfig()
        {
        }

        public EXPasscodeConfig(MemoryStream data)
        {
            Receive(data);
        }
        #endregion

        #region - PRIVATE METHODS -

        #endregion

        #endregion
    }
}
