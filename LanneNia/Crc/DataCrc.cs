using System;
using System.IO;

namespace LanneNia.Crc
{
    /// <summary>
    /// CRC-16/CCITT-FALSE (polynomial 0x1021, initial value 0xFFFF) over every byte of a buffer,
    /// split into the high and low bytes sent at the end of a packet.
    /// </summary>
    public class DataCrc
    {
        private const ushort POLYNOMIAL = 0x1021;
        private const ushort INITIAL_VALUE = 0xFFFF;

        private ushort value;

        public byte High { get { return (byte)(value >> 8); } }
        public byte Low { get { return (byte)(value & 0xFF); } }

        public DataCrc(MemoryStream buffer)
        {
            value = INITIAL_VALUE;
            foreach (byte data in buffer.ToArray())
            {
                value ^= (ushort)(data << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((value & 0x8000) != 0)
                        value = (ushort)((value << 1) ^ POLYNOMIAL);
                    else
                        value = (ushort)(value << 1);
                }
            }
        }
    }
}
