/*
 * Links one point to one zone with a one-byte operation code, under its own identifier exposed as
 * ExSdrZoneOperationId. All four values start at zero and are stored without checking that the
 * point or zone exists.
 */
namespace Config.Domain
{
    public class ExSdrZoneOperation
    {
        private int zone_operation_id;
        private int point_id;
        private int zone_id;
        private byte operation;

        public int ExSdrZoneOperationId
        {
            set { zone_operation_id = value; }
            get { return zone_operation_id; }
        }
        public int PointId
        {
            set { point_id = value; }
            get { return point_id; }
        }
        public int ZoneId
        {
            set { zone_id = value; }
            get { return zone_id; }
        }
        public byte Operation
        {
            set { operation = value; }
            get { return operation; }
        }
    }
}
