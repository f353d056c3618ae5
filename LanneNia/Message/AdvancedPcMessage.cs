/*
 * Packs and unpacks a frame made of four header bytes (id, address low byte, address high byte,
 * sub command) followed by a payload of any length held in a MemoryStream. The buffer constructor
 * splits an incoming frame into these fields. ToArray and ToMemoryStream rebuild the same layout
 * from them, so a frame read in and written back keeps its byte order.
 */
using System;
using System.IO;

namespace LanneNia.Message
{
    public class AdvancedPcMessage : IAdvancedMessage
    {
        /// <summary>
        /// Byte offsets of the header fields within a frame; DATA is where the payload starts.
        /// </summary>
        private enum MessageIndex : int
        {
            ID = 0,
            TO_ADDRESS_LOW   = 1,
            TO_ADDRESS_HIGH  = 2,
            SUB_COMMAND      = 3,
            DATA             = 4
        };

        private byte id;
        public byte Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The address is kept as two bytes so that it can be written byte by byte; ToAddress joins
        /// and splits them, e.g. 0x0102 is stored as low 0x02 and high 0x01.
        /// </summary>
        private byte to_address_low, to_address_high;
        public ushort ToAddress
        {
            get
            {
                return GetToAddress();
            }
            set
            {
                SetToAddress(value);
            }
        }

        private byte sub_command;
        public byte SubCommand
        {
            get { return sub_command; }
            set { sub_command = value; }
        }

        private MemoryStream data = new MemoryStream();
        public MemoryStream Data
        {
            get { return data; }
            set { data = value; }
        }

        private ushort GetToAddress()
        {
            return Convert.ToUInt16(to_address_low + (to_address_high * 0x100));
        }

        private void SetToAddress(ushort value)
        {
            to_address_low = Convert.ToByte(value % 0x100);
            to_address_high = Convert.ToByte(value / 0x100); 
        }

        public AdvancedPcMessage()
        {

        }

        /// <summary>
        /// The buffer needs at least four bytes or the indexing throws IndexOutOfRangeException;
        /// with exactly four the payload stays empty. The payload is written into the already
        /// initialised data stream, which leaves that stream's Position at its end.
        /// </summary>
        public AdvancedPcMessage(MemoryStream buffer)
        {
           byte[] payload = buffer.ToArray();

           id = payload[Convert.ToUInt16(MessageIndex.ID)];
           to_address_low = payload[Convert.ToUInt16(MessageIndex.TO_ADDRESS_LOW)];
           to_address_high = payload[Convert.ToUInt16(MessageIndex.TO_ADDRESS_HIGH)];
           sub_command = payload[Convert.ToUInt16(MessageIndex.SUB_COMMAND)];

           data.Write(payload, Convert.ToUInt16(MessageIndex.DATA), payload.Length - Convert.ToUInt16(MessageIndex.DATA));
        }

        public Byte[] ToArray()
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(id);
            ms.WriteByte(to_address_low);
            ms.WriteByte(to_address_high);
            ms.WriteByte(sub_command);
            // Convert.ToUInt16 throws OverflowException once the payload exceeds 65535 bytes.
            ms.Write(this.data.ToArray(), 0, Convert.ToUInt16(this.data.Length));

            return ms.ToArray();
        }

        public MemoryStream ToMemoryStream()
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(id);
            ms.WriteByte(to_address_low);
            ms.WriteByte(to_address_high);
            ms.WriteByte(sub_command);
            ms.Write(this.data.ToArray(), 0, Convert.ToUInt16(this.data.Length));

            // After the writes the stream's Position is at its end, so a reader must rewind it
            // before reading.
            return ms;
        }
    }
}
