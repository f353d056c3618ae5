// Stand-in for the EX3001 panel, a device these machines lack. It opens one end of a
// pseudo-terminal pair (the other end is the USB virtual COM port the program finds), reads
// question frames with LanneNia's own packet code and answers each with an answer frame: reply id
// = request id + 1, the request's address and sub-command echoed, and the payload that the memory
// file holds for the request's bytes. A request the memory file does not hold gets the
// failed-message id (200) and no payload.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanneNia.Packet;

namespace PanelStandIn
{
    public static class Program
    {
        private const byte FAILED_MESSAGE_ID = 200;

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: PanelStandIn.exe <pseudo-terminal> <memory file> [reply delay ms]");
                return 2;
            }

            Dictionary<string, byte[]> memory = ReadMemory(args[1]);
            int reply_delay_ms = args.Length > 2 ? int.Parse(args[2]) : 0;
            using (FileStream port = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                Console.WriteLine("answering on {0} from {1} ({2} requests)", args[0], args[1], memory.Count);
                Serve(port, memory, reply_delay_ms);
            }
            return 0;
        }

        /// <summary>
        /// Reads lines of the form "request bytes -> reply payload bytes" in hex; '#' starts a
        /// comment.
        /// </summary>
        public static Dictionary<string, byte[]> ReadMemory(string path)
        {
            Dictionary<string, byte[]> memory = new Dictionary<string, byte[]>();
            foreach (string raw_line in File.ReadAllLines(path))
            {
                string line = raw_line.Split('#')[0].Trim();
                if (line.Length == 0)
                    continue;
                string[] sides = line.Split(new[] { "->" }, StringSplitOptions.None);
                memory[Key(ParseHex(sides[0]))] = ParseHex(sides[1]);
            }
            return memory;
        }

        private static byte[] ParseHex(string text)
        {
            return text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(hex => Convert.ToByte(hex, 16)).ToArray();
        }

        private static string Key(IEnumerable<byte> bytes)
        {
            return String.Join(" ", bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>The answer message (id, address, sub-command, payload) for one question message.</summary>
        public static byte[] Answer(byte[] question, Dictionary<string, byte[]> memory)
        {
            byte[] payload;
            bool known = memory.TryGetValue(Key(question), out payload);
            byte[] header = { known ? (byte)(question[0] + 1) : FAILED_MESSAGE_ID, question[1], question[2], question[3] };
            return known ? header.Concat(payload).ToArray() : header;
        }

        /// <summary>Answers each question after reply_delay_ms, as a busy panel does.</summary>
        private static void Serve(Stream port, Dictionary<string, byte[]> memory, int reply_delay_ms)
        {
            PacketProcessing packets = new PacketProcessing();
            byte[] buffer = new byte[256];
            int count;

            while ((count = port.Read(buffer, 0, buffer.Length)) > 0)
            {
                packets.Add(new MemoryStream(buffer, 0, count));
                MemoryStream frame = new MemoryStream();
                while (packets.Find(ref frame))
                {
                    packets.Remove(Convert.ToUInt16(frame.Length));
                    packets.UnFrame(ref frame);
                    packets.UnStuff(ref frame);
                    if (frame.Length >= 6 && packets.IsValid(frame))
                    {
                        byte[] question = frame.ToArray().Take((int)frame.Length - 2).ToArray();
                        MemoryStream answer = new MemoryStream();
                        System.Threading.Thread.Sleep(reply_delay_ms);
                        packets.CreatePacket(new MemoryStream(Answer(question, memory)), ref answer, PacketProcessing.MessageType.qa_ANSWER);
                        port.Write(answer.ToArray(), 0, (int)answer.Length);
                        port.Flush();
                        Console.WriteLine("{0} -> {1}", Key(question), Key(answer.ToArray()));
                    }
                    frame = new MemoryStream();
                }
            }
        }
    }
}
