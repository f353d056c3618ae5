/*
 * Holds one point of a configuration: its id, owning ConfigId, index, node, address, sub-address
 * and description, each read and written directly with no validation.
 */
namespace Config.Domain
{
    public class ExPoint
    {
        private int id;
        private int config_id;
        private ushort point_index;
        /// <summary>
        /// Node, address and sub-address are bytes, so each is limited to 0 to 255.
        /// </summary>
        private byte node;
        private byte address;
        private byte sub_address;
        private string description;

        public int PointId { get { return id; } set { id = value; } }
        public int ConfigId { get { return config_id; } set { config_id = value; } }
        public ushort PointIndex { get { return point_index; } set { point_index = value; } }
        public byte Node { get { return node; } set { node = value; } }
        public byte Address { get { return address; } set { address = value; } }
        public byte SubAddress { get { return sub_address; } set { sub_address = value; } }

        public string Description { get { return description; } set { description = value; } }
    }
}
