/*
 * Builds the request header for a daylight-saving configuration query and decodes the reply
 * payload. The payload packs two months, an enable flag and two order/day pairs into three bytes.
 * Receive runs from the data constructor and can be called again later, which overwrites every
 * field.
 */
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    public class EXDaylightSavingConfig
    {
        #region - CONSTANTS -
        public const byte MESSAGE_ID = 0x2A;
        public const byte SUB_CMD = 0x88;
        public const byte RESPONSE_ID = 0x2B;
	    #endregion

	    #region - STRUCTURES -

	    #endregion

        #region - FIELDS -
        private byte forward_month;
        public byte ForwardMonth
        {
            get { return forward_month; }
        }

        private byte backward_month;
        public byte BackwardMonth
        {
            get { return backward_month; }
        }

        private bool enabled;
        public bool Enabled
        {
            get { return enabled; }
        }

        private byte forward_order;
        public byte ForwardOrder
        {
            get { return forward_order; }
        }

        private byte forward_day;
        public byte ForwardDay
        {
            get { return forward_day; }
        }

        private byte backward_order;
        public byte BackwardOrder
        {
            get { return backward_order; }
        }

        private byte backward_day;
        public byte BackwardDay
        {
            get { return backward_day; }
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

            // Both months come from byte 0, the low nibble and then the high nibble; the postfix
            // increment moves index to 1 only after the second read. E.g. 0xA3 gives forward month
            // 3 and backward month 10.
            forward_month = (byte)(msg_buffer[index] & 0xF);
            backward_month = (byte)((msg_buffer[index++] >> 4) & 0xF);

            // Byte 1 holds the enable flag in bit 0, the forward order in bits 1–3 and the forward
            // day in bits 4–6; bit 7 is not read.
            enabled = ((msg_buffer[index] & 0x01) != 0);

            forward_order = (byte)((msg_buffer[index] >> 1) & 7);
            forward_day = (byte)((msg_buffer[index++] >> 4) & 7);

            // Byte 2 holds the backward order in bits 0–2 and the backward day in bits 3–5; a
            // payload of fewer than three bytes throws IndexOutOfRangeException.
            backward_order = (byte)((msg_buffer[index]) & 7);
            backward_day = (byte)((msg_buffer[index]>>3) & 7);
        }

        public EXDaylightSavingConfig()
        {
        }

        public EXDaylightSavingConfig(MemoryStream data)
        {
            Receive(data);
        }
        #endregion

        #region - PRIVATE METHODS -

        #endregion

        #endregion
    }
}
