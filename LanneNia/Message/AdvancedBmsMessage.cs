/*
 * Represents a message whose bytes are, in order, the fixed id 128, a to address, a from address,
 * a sequence number and a data block whose first byte is the sub-command. It is either built empty
 * and filled through properties, or parsed from bytes, such as an AdvancedMessage through that
 * class's explicit cast. ToArray and ToMemoryStream write it back in the same order.
 */
using System;
using System.IO;
using System.Linq;

namespace LanneNia.Message
{
    public class AdvancedBmsMessage : IAdvancedMessage
    {
        #region Constants
        private const byte BMS_PACKET_ID = 128;
        public const byte NO_MORE_MESSAGES = 240;
        #endregion

        #region Indexing
        /// <summary>
        /// Byte offsets in the serialised form; DATA is also where the sub-command sits.
        /// </summary>
        private enum BmsMessageIndex : int { ID = 0, TO_ADDRESS = 1, FROM_ADDRESS = 2, SEQUENCE_NUMBER = 3, DATA = 4 };
        #endregion

        #region Private attributes
        private byte to_address;
        private byte from_address;
        private byte sequence_number;
        private byte sub_command;
        /// <summary>
        /// Sub-command plus payload; SubCommand reads and writes its first byte.
        /// </summary>
        private MemoryStream data = new MemoryStream();
        #endregion

        #region Public properties
        public byte Id { get { return BMS_PACKET_ID; } }
        public byte ToAddress
        {
            get { return to_address; }
            set { to_address = value; }
        }
        public byte FromAddress
        {
            get { return from_address; }
            set { from_address = value; }
        }
        public byte SequenceNumber
        {
            get { return sequence_number; }
            set { sequence_number = value; }
        }
        public int SubCommand
        {
            get { return GetSubCommand(); }
            set { SetSubCommand(value); }
        }
        /// <summary>
        /// Returns the live stream, so changes to it alter what ToArray writes; SubCommand moves
        /// its position.
        /// </summary>
        public MemoryStream Data
        {
            get { return data; }
            set { data = value; }
        }
        #endregion

        #region Public methods
        public AdvancedBmsMessage()
        {
            to_address = 0;
            from_address = 0;
            data = new MemoryStream();
        }

        /// <summary>
        /// Needs at least five bytes, else indexing the sub-command throws; a first byte other than
        /// 128 throws too. Copies the bytes from offset 4 into data, then SubCommand rewrites that
        /// same byte at data's start, leaving the position at 1.
        /// </summary>
        public AdvancedBmsMessage(MemoryStream buffer)
        {
            byte[] data = buffer.ToArray();

            if (data[Convert.ToUInt16(BmsMessageIndex.ID)] == BMS_PACKET_ID)
            {
                to_address = data[Convert.ToUInt16(BmsMessageIndex.TO_ADDRESS)];
                from_address = data[Convert.ToUInt16(BmsMessageIndex.FROM_ADDRESS)];
                sequence_number = data[Convert.ToUInt16(BmsMessageIndex.SEQUENCE_NUMBER)];
                this.data.Write(data, Convert.ToUInt16(BmsMessageIndex.DATA), data.Length - Convert.ToUInt16(BmsMessageIndex.DATA));
                SubCommand = data[Convert.ToUInt16(BmsMessageIndex.DATA)];
            }
            else
                throw new Exception("AdvancedBmsMessage: Buffer does not contains a BMS message");
        }

        #region Get/Set
        /// <summary>
        /// Rewinds and reads the first data byte, leaving the position at 1; -1 when data is empty.
        /// </summary>
        private int GetSubCommand()
        {
            int command = -1; // -1 represents of posibility that no more data exists in the buffer

            if (data.Length > 0)
            {
                data.Position = 0; // Reset the stream
                command = data.ReadByte();
            }

            return command;
        }

        /// <summary>
        /// Overwrites the first byte, or appends it when data is empty; values outside 0 to 255
        /// make Convert.ToByte throw.
        /// </summary>
        private void SetSubCommand(int value)
        {
            data.Position = 0;
            data.WriteByte(Convert.ToByte(value));
            sub_command = Convert.ToByte(value);
        }
        #endregion

        // Converters
        //===========================================================
        #region Converters
        public byte[] ToArray()
        {
            MemoryStream buffer = new MemoryStream();

            buffer.WriteByte(Id);
            buffer.WriteByte(to_address);
            buffer.WriteByte(from_address);
            buffer.WriteByte(sequence_number);
            buffer.Write(data.ToArray(), 0, Convert.ToInt32(data.Length));

            return buffer.ToArray();
        }

        /// <summary>
        /// Same bytes as ToArray, but the returned stream is positioned at its end, so rewind
        /// before reading it as a stream.
        /// </summary>
        public MemoryStream ToMemoryStream()
        {
            MemoryStream buffer = new MemoryStream();

            buffer.WriteByte(Id);
            buffer.WriteByte(to_address);
            buffer.WriteByte(from_address);
            buffer.WriteByte(sequence_number);
            buffer.Write(data.ToArray(), 0, Convert.ToInt32(data.Length));

            return buffer;
        }
        #endregion

        #endregion
    }
}
