/*
 * Requests the programmable-input configuration and decodes the reply into six input slots, one
 * action byte each. PrepareToSend sets only the outgoing header. Receive maps reply byte N to slot
 * N of the TProgInputs array. The TProgInput indexer reads that same array, so the first six bytes
 * are required and later bytes are ignored.
 */
using System.IO;

namespace LanneNia.Message
{
    public class EXProgInputConfig
    {
        public const byte MESSAGE_ID = 0x2A;

        public const byte SUB_CMD    = 0x82;

        public const byte RESPONSE_ID = 0x2B;

        public TProgInputs Input
        {
            get { return prog_inputs; }
        }

        public static void PrepareToSend(ref AdvancedPcMessage message)
        {
            message.Id = MESSAGE_ID;

            message.ToAddress = 0x01;

            message.SubCommand = SUB_CMD;
        }

        public void Receive(MemoryStream ms_data)
        {
            byte[] data = ms_data.ToArray();

            // MAX_PROG_INPUTS equals 6, so offsets 0–5 are read. A shorter reply throws
            // IndexOutOfRangeException.
            for (ushort loop = 0; loop < (ushort)TProgInput.MAX_PROG_INPUTS; loop++)
            {
                // Assigning through the array element changes the stored struct in place. The cast
                // does no range check, so bytes of 15 or more are kept as unnamed enum values.
                prog_inputs.prog_input[loop].Action = (ProgInput.TProgInputActions)data[loop];
            }
        }

        /// <summary>
        /// This object is created once and is overwritten by every Receive. The object returned by
        /// Input therefore shows later decodes.
        /// </summary>
        TProgInputs prog_inputs = new TProgInputs();

        public EXProgInputConfig() { }

        public EXProgInputConfig(MemoryStream data)
        {
            Receive(data);
        }

        public enum TProgInput
        {
            prog_ip_PANEL_IP1,
            prog_ip_PANEL_IP2,
            prog_ip_PANEL_IP3,
            prog_ip_PANEL_IP4,
            prog_ip_KEYSW1,
            prog_ip_KEYSW2,
            MAX_PROG_INPUTS
        }

        public class TProgInputs
        {
            internal ProgInput[] prog_input;

            public TProgInputs()
            {
                // Entries start as default structs, which means action_NOT_IN_USE.
                prog_input = new ProgInput[(ushort)TProgInput.MAX_PROG_INPUTS];
            }

            public ProgInput this[TProgInput input]
            {
                // ProgInput is a struct, so this returns a copy. Setting Action on the result does
                // not change the stored slot.
                get { return prog_input[(ushort)input]; }
            }
        }

        public struct ProgInput
        {
            public enum TProgInputActions
            {
                action_NOT_IN_USE,
                action_SOUND_ALARMS,
                action_SILENCE_ALARMS,
                action_RESET,
                action_GEN_FAULT,
                action_MAN_TRIG,
                action_PRESSURE_MON,
                action_VALVE_MON,
                action_MANUAL_MODE,
                action_HOLD,
                action_ABORT,
                action_LEVEL2_ACCESS,
                action_START_EXTRACT,
                action_FORCE_EXTRACT,
                action_DISABLE_GAS,
                MAX_PROG_ACTIONS
            }

            public TProgInputActions Action;
        }

    }
}
