using LanneNia.Buffer;
using LanneNia.Crc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LanneNia.Packet
{
    /// <summary>
    /// Frames, stuffs, checks and extracts packets; a packet is SOM, stuffed payload plus two CRC
    /// bytes, then EOQ or EOA.
    /// </summary>
    public class PacketProcessing
    {
        #region Creation framing values
        /// <summary>
        /// Every byte value from STUFF upward is reserved for framing, so payload bytes in that
        /// range must be stuffed.
        /// </summary>
        public enum Framing
        {
            STUFF = 250,
            SON = 251,
            ENM = 252,
            EOQ = 253,
            /// <summary>
            /// The same value as EOQ, so questions and BMS end of message share a terminator.
            /// </summary>
            BMS_EOM = EOQ,
            SOM = 254,
            EOA = 255,
        }

        public enum MessageType
        {
            qa_QUESTION,
            qa_ANSWER
        }
        #endregion

        #region Private attributes
        private CircularBuffer circular_buffer;
        private const ushort PACKET_BUFFER_LENGTH = 1000;
        #endregion

        public PacketProcessing()
        {
            circular_buffer = new CircularBuffer(PACKET_BUFFER_LENGTH);
        }

        public void Add(MemoryStream buffer)
        {
            circular_buffer.Add(buffer);
        }

        public void Remove(ushort length)
        {
            circular_buffer.Remove(length);
        }

        /// <summary>
        /// Returns true with SOM..terminator copied into buffer; bytes before the SOM are dropped
        /// by moving the tail.
        /// </summary>
        public bool Find(ref MemoryStream buffer)
        {
            bool complete = false;
            int start_index = -1;
            int end_index = -1;

            // Find the SOM
            start_index = circular_buffer.Find(Convert.ToByte(Framing.SOM));

            // If we found a SOM then see if we have a complete message
            if (start_index != -1)
            {

                // Reset the tail to the SOM in case we discarded some other data before it
                if (start_index != circular_buffer.Tail.Value)
                    circular_buffer.Tail.Value = Convert.ToUInt16(start_index);

                // Answer or Question: whichever terminator comes first after the SOM, counting
                // round the ring.
                end_index = circular_buffer.Find(Convert.ToByte(Framing.EOA), Convert.ToUInt16(start_index));
                int eoq_index = circular_buffer.Find(Convert.ToByte(Framing.EOQ), Convert.ToUInt16(start_index));
                if (end_index == -1 || (eoq_index != -1 && (eoq_index - start_index + PACKET_BUFFER_LENGTH) % PACKET_BUFFER_LENGTH < (end_index - start_index + PACKET_BUFFER_LENGTH) % PACKET_BUFFER_LENGTH))
                    end_index = eoq_index;

                // If we found a terminator, copy the message into the buffer
                if (end_index != -1)
                    complete = circular_buffer.Copy(ref buffer, Convert.ToUInt16(end_index));
            }

            return complete;
        }

        private void Frame(ref MemoryStream buffer, MessageType message_type)
        {
            ushort i;
            byte data;
            MemoryStream framed_buffer = new MemoryStream();

            // Add SOM
            framed_buffer.WriteByte(Convert.ToByte(Framing.SOM));

            // Stuff the data
            for (i = 0; i < buffer.Length; i++)
            {
                buffer.Position = i;
                data = Convert.ToByte(buffer.ReadByte());
                // A byte of 250 or more becomes STUFF then byte minus 250, e.g. 253 is sent as
                // 250, 3.
                if (data >= Convert.ToByte(Framing.STUFF))
                {
                    framed_buffer.WriteByte(Convert.ToByte(Framing.STUFF));
                    framed_buffer.WriteByte(Convert.ToByte(data - Convert.ToByte(Framing.STUFF)));
                }
                else
                {
                    framed_buffer.WriteByte(data);
                }
            }

            // Append type terminator (EOQ, EOA)
			if(message_type == MessageType.qa_QUESTION)
                framed_buffer.WriteByte(Convert.ToByte(Framing.EOQ));
			else
                framed_buffer.WriteByte(Convert.ToByte(Framing.EOA));

            // Copy the data into the provided buffer
            buffer.SetLength(0);
            buffer.Write(framed_buffer.ToArray(), 0, Convert.ToInt32(framed_buffer.Length));
        }

        /// <summary>
        /// Leaves the buffer unchanged when it does not start with SOM and end with EOA or EOQ.
        /// </summary>
        public void UnFrame(ref MemoryStream buffer)
        {
            MemoryStream unstuffed_buffer = new MemoryStream();

            unstuffed_buffer.Write(buffer.ToArray(), 0, Convert.ToUInt16(buffer.Length));
            byte[] arr = unstuffed_buffer.ToArray();

            // Remove the SOM and terminator
            if (arr[0] == Convert.ToByte(Framing.SOM))
                if (arr[arr.Length - 1] == Convert.ToByte(Framing.EOA) || arr[arr.Length - 1] == Convert.ToByte(Framing.EOQ))
                {
                    buffer.SetLength(0);
                    // Copy into the buffer the data between the SOM and the EOQ / EOA
                    buffer.Write(arr, 1, arr.Length - 2);
                }
        }

        /// <summary>
        /// Undoes Frame's stuffing: STUFF then 3 becomes 253; any other byte of 251 or more is
        /// dropped.
        /// </summary>
        public void UnStuff(ref MemoryStream buffer)
        {
            ushort i;
            MemoryStream unstuffed_buffer = new MemoryStream();
            byte data;
            bool destuff_character = false;

            // Unstuff the data
            for (i = 0; i < buffer.Length; i++)
            {
                buffer.Position = i;
                data = Convert.ToByte(buffer.ReadByte());

                // Found a stuff character, the next byte is offset
                if (data == Convert.ToByte(Framing.STUFF))
                {
                    destuff_character = true;
                }
                else if (data < Convert.ToByte(Framing.STUFF))
                {
                    if (destuff_character == true)
                        data += Convert.ToByte(Framing.STUFF);

                    unstuffed_buffer.WriteByte(data);
                    destuff_character = false;
                }
            }

            // Copy the data into the provided buffer
            buffer.SetLength(0);
            buffer.Write(unstuffed_buffer.ToArray(), 0, Convert.ToInt32(unstuffed_buffer.Length));
        }

        /// <summary>
        /// The last two bytes are the CRC, high byte first, computed over every byte before them.
        /// </summary>
        public bool IsValid(MemoryStream buffer)
        {
            MemoryStream message_content = new MemoryStream();
            DataCrc crc;
            byte crc_high;
            byte crc_low;
            bool valid = true;

            // A buffer too short to hold a CRC cannot be valid
            if (buffer.Length < 2)
                return false;

            // Remove the CRC from the buffer
            message_content.Write(buffer.ToArray(), 0, Convert.ToUInt16(buffer.Length - 2));

            // Calculate the CRC for the buffer
            crc = new DataCrc(message_content);

            // Get the received CRC from the buffer
            buffer.Position = buffer.Length - 2;
            crc_high = Convert.ToByte(buffer.ReadByte());
            buffer.Position = buffer.Length - 1;
            crc_low = Convert.ToByte(buffer.ReadByte());

            // If the CRCs don't match then we have to discard the message
            if (crc.High != crc_high || crc.Low != crc_low)
                valid = false;

            return valid;
        }

        /// <summary>
        /// The CRC covers the unstuffed payload and is stuffed together with it.
        /// </summary>
        public void CreatePacket(MemoryStream buffer, ref MemoryStream framed_buffer, MessageType message_type)
        {
            // Calculate the CRC value for the buffer
            DataCrc crc = new DataCrc(buffer);

            // Copy the buffer data into the provided buffer
            framed_buffer.Write(buffer.ToArray(), 0, Convert.ToUInt16(buffer.Length));

            // Append the CRC
            framed_buffer.WriteByte(crc.High);
            framed_buffer.WriteByte(crc.Low);

            // Do the byte framing for packetisation
            Frame(ref framed_buffer, message_type);
        }
    }
}
