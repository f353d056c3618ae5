/*
 * Pairs a point identifier with a one-byte action code; both start at zero and are stored
 * unchanged.
 */
using System;

namespace Config.Domain
{
    public class ExInput
    {
        private int point_id;
        private byte action;

        public int PointId
        {
            set { point_id = value; }
            get { return point_id; }
        }
        public byte Action
        {
            set { action = value;}
            get { return action; }
        }
    }
}
