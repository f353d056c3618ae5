/*
 * Holds a sounder's settings keyed by PointId: stage, countdown and alarm bytes, three behaviour
 * flags, and a list of ExSdrZoneOperation entries. Every scalar property maps straight to its
 * field without checks.
 */
using System.Collections.Generic;

namespace Config.Domain
{
    public class ExSounder
    {
        private int point_id;
        private byte stage1;
        private byte countdown;
        private byte stage2;
        private byte sound_alarm;
        private bool pulse_on_hold;
        private bool may_silence;
        private bool sound_on_test;

        public int PointId { get { return point_id; } set { point_id = value; } }
        public byte Stage1 { get { return stage1; } set { stage1 = value; } }
        public byte Countdown { get { return countdown; } set { countdown = value; } }
        public byte Stage2 { get { return stage2; } set { stage2 = value; } }
        public byte SoundAlarm { get { return sound_alarm; } set { sound_alarm = value; } }
        public bool PulseOnHold { get { return pulse_on_hold; } set { pulse_on_hold = value; } }
        public bool MaySilence { get { return may_silence; } set { may_silence = value; } }
        public bool SoundOnTest { get { return sound_on_test; } set { sound_on_test = value; } }

        /// <summary>
        /// Created with the object and exposed without a setter, so it is never null here and
        /// callers fill it in place.
        /// </summary>
        private List<ExSdrZoneOperation> zone_operation = new List<ExSdrZoneOperation>();

        public List<ExSdrZoneOperation> ZoneOperation { get { return zone_operation;} }
    }
}
