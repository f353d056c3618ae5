/*
 * Describes one output by point identifier, a one-byte style code and an Invert flag that starts
 * false; the setters store values without checks.
 */
namespace Config.Domain
{
    public class ExOutput
    {
        private int point_id;
        private byte style;
        private bool invert = false;

        public int PointId
        {
            set { point_id = value;}
            get { return point_id; }
        }
        public byte Style
        {
            set { style = value; }
            get { return style; }
        }
        public bool Invert
        {
            set { invert = value; }
            get { return invert; }
        }
    }
}
