/*
 * Describes a daylight saving rule as two month, order and day triples, one for the forward change
 * and one for the backward change, plus an Enabled flag that starts false.
 */
namespace Config.Domain
{
    public class ExDaylightSaving
    {
        private int config_id;
        /// <summary>
        /// All six triple fields are plain bytes that start at zero and accept any byte value, so
        /// month, order and day ranges are left to whoever reads them.
        /// </summary>
        private byte forward_month;
        private byte backward_month;
        /// <summary>
        /// Setting Enabled to false does not reset the triples; they keep whatever was last stored.
        /// </summary>
        private bool enabled = false;
        private byte forward_order;
        private byte forward_day;
        private byte backward_order;
        private byte backward_day;

        public int ConfigId
        {
            set { config_id = value; }
            get { return config_id; }
        }
        public byte ForwardMonth
        {
            set { forward_month = value; }
            get { return forward_month; }
        }
        public byte BackwardMonth
        {
            set { backward_month = value; }
            get { return backward_month; }
        }
        public bool Enabled
        {
            set { enabled = value; }
            get { return enabled; }
        }
        public byte ForwardOrder
        {
            set { forward_order = value; }
            get { return forward_order; }
        }
        public byte ForwardDay
        {
            set { forward_day = value; }
            get { return forward_day; }
        }
        public byte BackwardOrder
        {
            set { backward_order = value; }
            get { return backward_order; }
        }
        public byte BackwardDay
        {
            set { backward_day = value; }
            get { return backward_day; }
        }
    }
}
