/*
 * Requests the programmable-output configuration and decodes the reply into one style and inverted
 * pair per output, plus two sets of pulse durations. The reply has one byte per output, then a
 * pulse byte, then an optional second pulse byte. When that second byte is absent, the Pulse1
 * values stay at their 0xFF default.
 */
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    public class EXProgOutputConfig
    {
        #region - CONSTANTS -
        public const byte MESSAGE_ID = 0x2A;
        public const byte SUB_CMD = 0x81;
        public const byte RESPONSE_ID = 0x2B;
	    #endregion

	    #region - STRUCTURES -
		/// <summary>
		/// These values are enumerated. 
		/// Each PROG element of this type is ordered according to these values.
		/// </summary>
		public enum TProgOutput
		{
			prog_op_RELAY1,
			prog_op_RELAY2,
			prog_op_OPENCOL1,
			prog_op_OPENCOL2,
			prog_op_OPENCOL3,
			prog_op_OPENCOL4,
			prog_op_OPENCOL5,
			prog_op_OPENCOL6,
			prog_op_OPENCOL7,
			prog_op_OPENCOL8,
			prog_op_SW_AUX,
			MAX_PROG_OPS
		}

		/// <summary>
		/// Holds MAX_PROG_OPS (11) entries indexed by TProgOutput. ProgOutput is a struct, so the
		/// indexer returns a copy, and only Receive changes the stored values, because it writes to
		/// the internal array directly.
		/// </summary>
		public class TProgOutputs
		{
			internal ProgOutput[] prog_output;

			public TProgOutputs()
			{
				this.prog_output = new ProgOutput[(int)TProgOutput.MAX_PROG_OPS];
			}

			public ProgOutput this[TProgOutput output]
			{
				get { return prog_output[(int)output]; }
			}
		}

		public struct ProgOutput
		{
			/// <summary>
			/// Style of differing degrades of fault
			/// </summary>
			public byte Style;

			/// <summary>
			/// Reverse the actual output. I.e. 
			/// Disable means the output is set
			/// Enable means the output is unset
			/// </summary>
            public bool Inverted;
		}
        #endregion

        #region - FIELDS -
        private TProgOutputs prog_output = new TProgOutputs();
		public TProgOutputs Output
		{
			get { return prog_output; }
		}

        private byte pulse_on;
        public byte PulseOnDuration
        {
            get { return pulse_on; }
        }

        private byte pulse_off;
        public byte PulseOffDuration
        {
            get { return pulse_off; }
        }

        /// <summary>
        /// 0xFF stays in place when the reply has no second pulse byte, since a decoded value is at
        /// most 7.
        /// </summary>
        private byte pulse1_on = 0xFF;
        public byte Pulse1OnDuration
        {
            get { return pulse1_on; }
        }

        private byte pulse1_off = 0xFF;
        public byte Pulse1OffDuration
        {
            get { return pulse1_off; }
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

            for (index = 0; index < (ushort)TProgOutput.MAX_PROG_OPS; index++)
            {
                // Bits 0–6 are the style and bit 7 is the inverted flag, e.g. 0x83 gives style 3
                // with inverted set.
                prog_output.prog_output[index].Style = (byte)(msg_buffer[index] & 0x7F);
                prog_output.prog_output[index].Inverted = ((msg_buffer[index] & 0x80) != 0);
            }

            // After the loop index is 11, so byte 11 holds the pulse-on duration in bits 0–2 and
            // the pulse-off duration in bits 3–5.
            pulse_on = (byte)(msg_buffer[index] & 0x7);
            pulse_off = (byte)((msg_buffer[index]>>3) & 0x7);

            // Only a reply of at least 13 bytes has byte 12. Its low bits are the off duration and
            // bits 3–5 the on duration, the reverse of byte 11.
            if (index < msg_buffer.Length - 1)
            {
                index++;
                pulse1_off = (byte)(msg_buffer[index] & 0x7);
                pulse1_on = (byte)((msg_buffer[index] >> 3) & 0x7);
            }
        }

        public EXProgOutputConfig()
        {
        }

        public EXProgOutputConfig(MemoryStream data)
        {
            Receive(data);
        }
        #endregion

        #region - PRIVATE METHODS -

        #endregion

        #endregion
    }
}
