/*
 * Holds one configuration's extinguishing settings as a plain mutable record keyed by ConfigId:
 * delays and durations, hold mode, and actuator, reset and prompt flags. Every property reads or
 * writes its backing field directly with no checks, except two that convert between the stored
 * type and the exposed type.
 */
namespace Config.Domain
{
    public class ExExtinguishing
    {
        private int config_id;
        private short activation_delay_auto;
        private short activation_delay_man;
        private short release_duration;
        private short time_before_reset;
        private ushort extraction_time;
        private ushort metron_sc_level;

        private byte hold_mode;

        private bool actuator_learnt;
        private bool metron_actuator;
        private bool reset_in_delay;
        private bool flow_detect;
        private bool man_extract_prmpt;

        public int ConfigId { get { return config_id; } set { config_id = value; } }
        public short ActAutoDelay { get { return activation_delay_auto; } set { activation_delay_auto = value; } }
        public short ActManualDelay { get { return activation_delay_man; } set { activation_delay_man = value; } }
        public short ReleaseDuration { get { return release_duration; } set { release_duration = value; } }
        public short TimeBeforeReset { get { return time_before_reset; } set { time_before_reset = value; } }
        /// <summary>
        /// Stored as ushort but exposed as short: in an unchecked context a stored 40000 reads back
        /// as -25536, and setting -1 stores 65535, so the bit pattern survives a round trip while
        /// the sign does not.
        /// </summary>
        public short ExtractionTime { get { return (short)extraction_time; } set { extraction_time = (ushort)value; } }
        /// <summary>
        /// The same short and ushort conversion as ExtractionTime applies to this level.
        /// </summary>
        public short MetronSCLevel { get { return (short)metron_sc_level;} set { metron_sc_level = (ushort)value;} }
        public byte HoldMode { get { return hold_mode; } set { hold_mode = value; } }
        public bool ActuatorLearnt { get { return actuator_learnt; } set { actuator_learnt = value; } }
        public bool MetronActuator { get { return metron_actuator; } set { metron_actuator = value; } }
        public bool ResetInDelay { get { return reset_in_delay; } set { reset_in_delay = value; } }
        public bool FlowDetect { get { return flow_detect; } set { flow_detect = value; } }
        public bool ManualExtractPrompt { get { return man_extract_prmpt; } set { man_extract_prmpt = value; } }
    }
}
