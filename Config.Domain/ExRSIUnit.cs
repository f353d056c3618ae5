/*
 * Holds the flags for one RSI unit, keyed by PointId: Active, Buzz and TickMute, all starting
 * false. The setters accept any value, and nothing here checks that the point exists.
 */
namespace Config.Domain
{
    public class ExRSIUnit
    {
        private int point_id;
        private bool active = false;
        private bool buzz = false;
        private bool tick_mute = false; 

        public int PointId 
        { 
            set { point_id = value; }
            get { return point_id; }
        }
        public bool Active
        {
            set { active = value;}
            get { return active; }
        }
        public bool Buzz
        {
            set { buzz = value; }
            get { return buzz; }
        }
        public bool TickMute
        {
            set { tick_mute = value; }
            get { return tick_mute; }
        }
    }
}
