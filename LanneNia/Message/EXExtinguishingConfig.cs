/*
 * Fills a read-only snapshot of the extinguishing settings from one reply payload. PrepareToSend
 * stamps a request with the message id, panel address 1 and sub-command, with no payload. The
 * reply bytes then go to Receive, directly or through the MemoryStream constructor. Each Receive
 * overwrites every field, and a payload shorter than 13 bytes throws IndexOutOfRangeException
 * partway through, leaving earlier fields updated.
 */
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    /// <summary>
    /// Decodes the extinguishing timings: five little-endian 16-bit values followed by two packed
    /// flag fields, 13 bytes in all.
    /// </summary>
    public class EXExtinguishingConfig
    {
        #region - CONSTANTS -
        /// <summary>
        /// 0x2A is shared with the other configuration requests, so SUB_CMD alone selects this
        /// block and RESPONSE_ID marks the reply.
        /// </summary>
        public const byte MESSAGE_ID = 0x2A;
        public const byte SUB_CMD = 0x80;
        public const byte RESPONSE_ID = 0x2B;
	    #endregion

	    #region - STRUCTURES -

	    #endregion

        #region - FIELDS -
        private short activation_delay_auto;
        public short ActivationDelayAuto
        {
            get { return activation_delay_auto; }
        }

        private short activation_delay_man;
        public short ActivationDelayManual
        {
            get { return activation_delay_man; }
        }

        private short release_duration;
        public short ReleaseDuration
        {
            get { return release_duration; }
        }

        private short time_before_reset;
        public short TimeBeforeReset
        {
            get { return time_before_reset; }
        }

        private short extraction_time;
        public short ExtractionTime
        {
            get { return extraction_time; }
        }

        /// <summary>
        /// Held as a short but only ever set to the 10-bit range 0 to 1023.
        /// </summary>
        private short metron_sc_level;
        public short MetronSCLevel
        {
            get { return metron_sc_level; }
        }

        private byte hold_mode;
        public byte HoldMode
        {
            get { return hold_mode; }
        }

        private bool actuator_learnt;
        public bool ActuatorLearnt
        {
            get { return actuator_learnt; }
        }

        private bool metron_actuator;
        public bool MetronActuator
        {
            get { return metron_actuator; }
        }

        private bool reset_in_delay;
        public bool ResetInDelay
        {
            get { return reset_in_delay; }
        }

        private bool flow_detect;
        public bool FlowDetect
        {
            get { return flow_detect; }
        }

        private bool man_extract_prmpt;
        public bool ManualExtractPrompt
        {
            get { return man_extract_prmpt; }
        }

        private byte hold_pulse_on;
        public byte HoldPulseOnTime
        {
            get { return hold_pulse_on; }
        }

        private byte hold_pulse_off;
        public byte HoldPulseOffTime
        {
            get { return hold_pulse_off; }
        }
        #endregion

        #region - METHODS -

        #region - PUBLIC METHODS -
        /// <summary>
        /// The message is changed in place; its Data stream is left untouched, so a request carries
        /// no payload.
        /// </summary>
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

            // Each timing is two bytes, low first, cast to short, so values of 0x8000 and above
            // read back negative.
            activation_delay_auto = (short)(msg_buffer[index] | (msg_buffer[index+1]<<8));
            // For example, bytes 0x2C 0x01 give 300, and bytes 0xFF 0xFF give -1.
            index+=2;
            activation_delay_man = (short)(msg_buffer[index] | (msg_buffer[index+1]<<8));
            index+=2;
            release_duration = (short)(msg_buffer[index] | (msg_buffer[index+1]<<8));
            index+=2;
            time_before_reset = (short)(msg_buffer[index] | (msg_buffer[index+1]<<8));
            index+=2;
            extraction_time = (short)(msg_buffer[index] | (msg_buffer[index+1]<<8));
            // After the fifth step the index is 10, which the packed fields below rely on.
            index+=2;

            // Bytes 10 and 11 form one 16-bit word packing several settings.
            ushort extra = (ushort)((msg_buffer[index])|(msg_buffer[index + 1] << 8));

            // Bits 0 to 9 give the level, 0 to 1023, and bits 10 and 11 the hold mode, 0 to 3;
            // bits 12 to 15 are the four flags below.
            metron_sc_level = (short)(extra & 0x3FF);
            // For example, extra 0x1C05 gives level 5, hold mode (0x1C05 >> 10) & 3 = 3, and sets
            // ActuatorLearnt through bit 12.
            hold_mode = (byte)((extra >> 10) & 3);

            actuator_learnt = ((extra & 0x1000) != 0);

            metron_actuator = ((extra & 0x2000) != 0);

            reset_in_delay = ((extra & 0x4000) != 0);

            flow_detect = ((extra & 0x8000) != 0);

            // Byte 12 packs the manual extract prompt in bit 0, hold pulse on in bits 1 to 3 and
            // hold pulse off in bits 4 to 6.
            extra = msg_buffer[index + 2];
            // The variable is reused for the last byte, which sits at index + 2 = 12 because the
            // index was not advanced past the word; bit 7 is ignored.
            man_extract_prmpt = ((extra & 0x01) != 0);
            hold_pulse_on = (byte)((extra >> 1) & 0x07);
            hold_pulse_off = (byte)((extra >> 4) & 0x07);
        }

        /// <summary>
        /// Without a Receive call, every property reads as 0 or false.
        /// </summary>
        public EXExtinguishingConfig()
        {
        }

        public EXExtinguishingConfig(MemoryStream data)
        {
            Receive(data);
        }
        #endregion

        #region - PRIVATE METHODS -

        #endregion

        #endregion
    }
}
