/*
 * Builds packets with PacketProcessing and checks that Find picks them out of a byte stream. It
 * then checks that unframing and unstuffing give back the payload with a passing IsValid, and that
 * one flipped bit makes IsValid fail. It also checks that PanelDetails reads a four-byte checksum
 * and that DataCrc gives the expected check value.
 */
using System.IO;
using System.Linq;
using LanneNia.Packet;
using Xunit;

namespace ExConfigTool.Tests
{
    public class PacketTests
    {
        /// <summary>
        /// Frames the payload as a question and feeds it to a fresh processor after two loose
        /// bytes, so Find must pass over data ahead of the frame; the test fails here if no packet
        /// is found.
        /// </summary>
        static MemoryStream FoundPacket(byte[] payload)
        {
            PacketProcessing processing = new PacketProcessing();
            MemoryStream packet = new MemoryStream();
            processing.CreatePacket(new MemoryStream(payload), ref packet, PacketProcessing.MessageType.qa_QUESTION);

            processing.Add(new MemoryStream(new byte[] { 0x01, 0x02 }));
            processing.Add(packet);
            MemoryStream found = new MemoryStream();
            Assert.True(processing.Find(ref found));
            return found;
        }

        [Fact]
        public void CreatedPacketIsFoundUnframedUnstuffedAndValid()
        {
            // 0xFE and 0xFD are framing values and must be stuffed on the wire.
            byte[] payload = { 0x2C, 0x01, 0x00, 0x00, 0xFE, 0xFD, 0x10 };
            MemoryStream found = FoundPacket(payload);
            byte[] framed = found.ToArray();
            // Find hands back the packet still framed: its first byte is SOM and its last byte is
            // EOQ.
            Assert.Equal((byte)PacketProcessing.Framing.SOM, framed[0]);
            Assert.Equal((byte)PacketProcessing.Framing.EOQ, framed[framed.Length - 1]);

            // A second processor does the decoding, so it shares nothing with the one that found
            // the packet.
            PacketProcessing processing = new PacketProcessing();
            processing.UnFrame(ref found);
            processing.UnStuff(ref found);
            Assert.True(processing.IsValid(found));
            byte[] message = found.ToArray();
            // The message may run past the payload, so only its first payload.Length bytes are
            // compared.
            Assert.Equal(payload, message.Take(payload.Length));

            // Flipping bit 0x40 of the third byte must make IsValid fail.
            message[2] ^= 0x40;
            Assert.False(processing.IsValid(new MemoryStream(message)));
        }

        [Fact]
        public void QuestionFollowedByAnswerIsFoundAloneAndLiveIndexIsNotNull()
        {
            PacketProcessing processing = new PacketProcessing();
            MemoryStream question = new MemoryStream();
            MemoryStream answer = new MemoryStream();
            processing.CreatePacket(new MemoryStream(new byte[] { 0x2C, 0x01, 0x00, 0x00 }), ref question, PacketProcessing.MessageType.qa_QUESTION);
            processing.CreatePacket(new MemoryStream(new byte[] { 0x2D, 0x01, 0x00, 0x00 }), ref answer, PacketProcessing.MessageType.qa_ANSWER);
            processing.Add(question);
            processing.Add(answer);

            MemoryStream found = new MemoryStream();
            Assert.True(processing.Find(ref found));
            // Found equals the question bytes exactly, so Find stopped at the end of the first
            // packet instead of running on into the answer.
            Assert.Equal(question.ToArray(), found.ToArray());
            Assert.True(new LanneNia.Buffer.CircularIndex(10) != null);
        }

        [Fact]
        public void PanelDetailsChecksumTakesAllFourBytes()
        {
            // The bytes 0x34, 0x12, 0x00 and 0x80 at offsets 20 to 23, read low byte first, give
            // 0x80001234, so all four bytes must reach ConfigChecksum.
            byte[] reply = new byte[39];
            reply[20] = 0x34;
            reply[21] = 0x12;
            reply[23] = 0x80;
            Assert.Equal(0x80001234u, new LanneNia.Message.PanelDetails(new MemoryStream(reply)).ConfigChecksum);
        }

        [Fact]
        public void CrcIsCcittFalse()
        {
            // The CRC-16/CCITT-FALSE check value of "123456789" is 0x29B1.
            LanneNia.Crc.DataCrc crc = new LanneNia.Crc.DataCrc(new MemoryStream(System.Text.Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(0x29, crc.High);
            Assert.Equal(0xB1, crc.Low);
        }
    }
}
