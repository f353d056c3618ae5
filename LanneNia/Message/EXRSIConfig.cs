/*
 * Requests the configuration of seven RSI units and decodes the reply into them. Receive reads a
 * 6-byte record per unit in enum order, so seven units need 42 bytes. Each record holds three
 * input action bytes, then two output bytes, then one flag byte. The unit tree is built once in a
 * field initializer and rewritten in place by each Receive. Units handed out through RSIUnit and
 * its indexer therefore reflect the latest decode. Inputs reuse EXProgInputConfig's action enum,
 * and outputs use EXProgOutputConfig's output type.
 */
using System;
using System.IO;

namespace LanneNia.Message
{
    public class EXRSIConfig
    {
        public const byte MESSAGE_ID = 0x2A;

        public const byte SUB_CMD = 0x87;

        public const byte RESPONSE_ID = 0x2B;

        public TRSIUnits RSIUnit
        {
            get { return rsi_units; }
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
            UInt16 index = 0;

            // Enum increment walks units 0–6. The index does not reset between units, so unit k's
            // record starts at offset 6k.
            for (TRSIUnitEnum unit = TRSIUnitEnum.rsi_UNIT1; unit < TRSIUnitEnum.rsi_MAX_UNITS; unit++)
            {
                // TRSIUnit is a class, so rsi refers to the stored unit and writes through it
                // persist.
                TRSIUnit rsi = rsi_units.rsi_unit[(Int32)unit];
                for (TRSIProgInput rprog_input = TRSIProgInput.rsi_prog_INPUT1; rprog_input < TRSIProgInput.rsi_MAX_INPUTS; rprog_input++)
                {
                    // No range check is made, so any byte value is stored as an action.
                    rsi.Input.rsi_input[(int)rprog_input].Action = (EXProgInputConfig.ProgInput.TProgInputActions)data[index];
                    index++;
                }
                for (TRSIProgOutput rprog_output = TRSIProgOutput.rsi_prog_OUTPUT1; rprog_output < TRSIProgOutput.rsi_MAX_OUTPUTS; rprog_output++)
                {
                    // The low seven bits give the style and bit 7 gives the inverted flag. For
                    // example, 0x85 gives style 5, inverted.
                    rsi.Output.rsi_output[(int)rprog_output].Style = Convert.ToByte(data[index] & 0x7F);
                    rsi.Output.rsi_output[(int)rprog_output].Inverted = ((data[index] & 0x80) != 0);
                    index++;
                }
                // Only bits 0–2 are used. For example, 0x05 sets Active and TickMute and clears
                // Buzz.
                rsi.Active      = ((data[index] & 0x01) != 0);
                rsi.Buzz        = ((data[index] & 0x02) != 0);
                rsi.TickMute    = ((data[index] & 0x04) != 0);
                // Moves the index onto the next unit's first input byte.
                index++;
            }

        }

        /// <summary>
        /// Created once, so repeated Receive calls overwrite the same objects rather than replacing
        /// them.
        /// </summary>
        TRSIUnits rsi_units = new TRSIUnits();

        public EXRSIConfig() { }

        public EXRSIConfig(MemoryStream data)
        {
            Receive(data);
        }

        public enum TRSIProgInput
        {
            rsi_prog_INPUT1,
            rsi_prog_INPUT2,
            rsi_prog_INPUT3,
            rsi_MAX_INPUTS
        }

        public enum TRSIProgOutput
        {
            rsi_prog_OUTPUT1,
            rsi_prog_OUTPUT2,
            rsi_MAX_OUTPUTS
        }

        public enum TRSIUnitEnum
        {
            rsi_UNIT1,
            rsi_UNIT2,
            rsi_UNIT3,
            rsi_UNIT4,
            rsi_UNIT5,
            rsi_UNIT6,
            rsi_UNIT7,
            rsi_MAX_UNITS
        }

        public class TRSIProgInputs
        {
            /// <summary>
            /// Three slots, one per TRSIProgInput value before rsi_MAX_INPUTS.
            /// </summary>
            internal EXProgInputConfig.ProgInput[] rsi_input = new EXProgInputConfig.ProgInput[(ushort)TRSIProgInput.rsi_MAX_INPUTS];

            public TRSIProgInputs()
            {
                for (int loop = 0; loop < rsi_input.Length; loop++)
                {
                    rsi_input[loop] = new EXProgInputConfig.ProgInput();
                }
            }

            public EXProgInputConfig.ProgInput this[TRSIProgInput choosen_rsi_input]
            {
                // Returns a copy of the struct, so changes to the result do not reach the stored
                // entry.
                get { return rsi_input[(ushort)choosen_rsi_input]; }
            }
        }

        public class TRSIProgOutputs
        {
            internal EXProgOutputConfig.ProgOutput[] rsi_output = new EXProgOutputConfig.ProgOutput[(ushort)TRSIProgOutput.rsi_MAX_OUTPUTS];

            public TRSIProgOutputs()
            {
            }

            public EXProgOutputConfig.ProgOutput this[TRSIProgOutput choosen_rsi_output]
            {
                get { return rsi_output[(ushort)choosen_rsi_output]; }
            }
        }

        /// <summary>
        /// Plain public fields. Receive writes them directly, and callers holding a unit see those
        /// writes.
        /// </summary>
        public class TRSIUnit
        {
            public TRSIProgInputs Input = new TRSIProgInputs();

            public TRSIProgOutputs Output = new TRSIProgOutputs();

            public  bool Active;

            public  bool Buzz;

            public  bool TickMute;
        }

        public class TRSIUnits
        {

            internal TRSIUnit[] rsi_unit;

            public TRSIUnits()
            {
                // Seven units are created up front so Receive can write through them without a
                // null check.
                rsi_unit = new TRSIUnit[(ushort)TRSIUnitEnum.rsi_MAX_UNITS];
                for (int loop = 0; loop < rsi_unit.Length; loop++)
                {
                    rsi_unit[loop] = new TRSIUnit();
                }
            }

            public TRSIUnit this[TRSIUnitEnum which_rsi_unit]
            {
                // Returns the stored unit itself, not a copy.
                get { return rsi_unit[(ushort)which_rsi_unit]; }
            }
        }

    }
}
