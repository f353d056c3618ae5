/*
 * Holds one zone of a configuration: number, text, detector and MCP modes, sounder delays, verify
 * time and alarm flags, each a direct field accessor without validation.
 */
namespace Config.Domain
{
    public class ExZone
    {
        /// <summary>
        /// Number's setter does not apply these bounds; any ushort value is stored as given.
        /// </summary>
        public const int MIN_ZONE_NUMBER = 1;
        public const int MAX_ZONE_NUMBER = 3;

        private int zone_id;
        private int config_id;
        private ushort zone_number;

        private string zone_text;
        private ushort det_mode;
        private ushort mcp_mode;
        private ushort det_snd_delay;
        private ushort mcp_snd_delay;
        private ushort verify_time;
        private bool is_barrier;
        private bool mcp_support;
        private bool short_as_alarm;
        private bool non_latch_alarm;

        public int ZoneId { get { return zone_id; } set { zone_id = value; } }
        public int ConfigId { get { return config_id; } set { config_id = value; } }
        public ushort Number { get { return zone_number; } set { zone_number = value; } }

        public string Text { get { return zone_text; } set { zone_text = value; } }
        public ushort DetectorMode { get { return det_mode; } set { det_mode = value; } }
        public ushort MCPMode { get { return mcp_mode; } set { mcp_mode = value; } }
        public ushort DetectorToSdrDelay { get { return det_snd_delay; } set { det_snd_delay = value; } }
        public ushort MCPToSdrDelay { get { return mcp_snd_delay; } set { mcp_snd_delay = value; } }
        public ushort VerifyTime { get { return verify_time; } set { verify_time = value; } }
        /// <summary>
        /// Property names differ from their fields here: ISZone reads and writes is_barrier, and
        /// Discriminate reads and writes mcp_support, so search by both names when tracing these
        /// flags.
        /// </summary>
        public bool ISZone { get { return is_barrier; } set { is_barrier = value; } }
        public bool Discriminate { get { return mcp_support; } set { mcp_support = value; } }
        public bool ShortAsAlarm { get { return short_as_alarm; } set { short_as_alarm = value; } }
        public bool NonLatchAlarm { get { return non_latch_alarm; } set { non_latch_alarm = value; } }
    }
}
