/*
 * Holds a generic message as an id byte, three header bytes and a data block. It is parsed from a
 * received packet with its CRC still attached and serialised back without it.
 */
using System;
using System.IO;

namespace LanneNia.Message
{
    public class AdvancedMessage : IAdvancedMessage
    {
        // Indexing
        //===========================================================
        private byte id;
        private MemoryStream header;
        private MemoryStream data;

        #region Public properties
        public byte Id
        {
            get { return id; }
            set { id = value; }
        }
        public MemoryStream Header { get { return header; } }
        public MemoryStream Data { get { return data; } }
        #endregion

        #region Public methods
        public AdvancedMessage()
        {
            header = new MemoryStream();
            data = new MemoryStream();
        }

        /// <summary>
        /// Needs at least six bytes: id at 0, header at 1 to 3, and data from 4 up to the last two
        /// bytes, which hold the CRC and are dropped. E.g. 10 bytes give 4 data bytes, indexes 4 to
        /// 7.
        /// </summary>
        public AdvancedMessage(MemoryStream buffer)
        {
            byte[] data = buffer.ToArray();

            this.header = new MemoryStream();
            this.data = new MemoryStream();
            id = data[0];
            this.header.WriteByte(data[1]);
            this.header.WriteByte(data[2]);
            this.header.WriteByte(data[3]);
            this.data.Write(data, 4, data.Length - 6);
        }

        #region Expanders
        /// <summary>
        /// Re-serialises and parses as a BMS message, so the header becomes the to address, from
        /// address and sequence number; throws unless the id is 128.
        /// </summary>
        public static explicit operator AdvancedBmsMessage(AdvancedMessage message)
        {
            return new AdvancedBmsMessage(message.ToMemoryStream());
        }
        #endregion

        #region Converters
        /// <summary>
        /// Header must hold at least three bytes, so an instance from the parameterless constructor
        /// throws until Header is filled. Data over 65535 bytes makes Convert.ToUInt16 throw.
        /// </summary>
        public byte[] ToArray()
        {
            MemoryStream buffer = new MemoryStream();
            byte[] temp = header.ToArray();

            buffer.WriteByte(id);
            buffer.WriteByte(temp[0]);
            buffer.WriteByte(temp[1]);
            buffer.WriteByte(temp[2]);
            buffer.Write(data.ToArray(), 0, Convert.ToUInt16(data.Length));

            return buffer.ToArray();
        }

        public MemoryStream ToMemoryStream()
        {
            MemoryStream buffer = new MemoryStream();
            byte[] temp = header.ToArray();

            buffer.WriteByte(id);
            buffer.WriteByte(temp[0]);
            buffer.WriteByte(temp[1]);
            buffer.WriteByte(temp[2]);
            buffer.Write(data.ToArray(), 0, Convert.ToUInt16(data.Length));

            return buffer;
        }
        #endregion
        #endregion
    }
}
