/*
 * Describes one panel on a site network: its node, site and network ids, a name, a product code,
 * and the configurations and logs that belong to it. The constructors can set the product code
 * from a raw byte, and ProductString turns that code into display text.
 */
using System.Collections.Generic;

namespace Config.Domain
{
    public class ExNode
    {
        /// <summary>
        /// The byte constructors cast any byte to this enum, so a code with no named member still
        /// becomes an unnamed ProductCodes value.
        /// </summary>
        public enum ProductCodes { MX4100 = 10, MX4400 = 11, MX4200 = 12, AxCTL = 13, AxANN = 14, M4400N = 15, M4200N = 16, HE4400 = 17, HE4200 = 18, HE4100 = 19, EX3001 = 200, RSI = 210 }

        public const int MINIMUM_NETWORK_NODE_ID = 1;
        public const int MAXIMUM_NETWORK_NODE_ID = 250;

        private int node_id;
        private int site_id;
        private ushort network_id;
        private string panel_name;

        /// <summary>
        /// Both lists are created with the object and exposed through get-only properties, so they
        /// are never null and callers add to the same instances.
        /// </summary>
        private List<ExConfig> configurations = new List<ExConfig>();
        private List<ExLog> logs = new List<ExLog>();
        private ProductCodes product_code;

        public int NodeId { get { return node_id; } set { node_id = value; } }
        public int SiteId { get { return site_id; } set { site_id = value; } }
        public ushort NetworkId { get { return network_id; } set { network_id = value; } }
        public string Name { get { return panel_name; } set { panel_name = value; } }

        public List<ExConfig> Configurations { get { return configurations; } }
        public List<ExLog> Logs { get { return logs; } }

        public ProductCodes ProductCode { get { return product_code; } set { product_code = value; } }
        /// <summary>
        /// Computed on every read from the current ProductCode and not cached.
        /// </summary>
        public string ProductString { get { return GetProduct(); } }

        public ExNode()
        {
        }

        public ExNode(byte code)
        {
            product_code = (ProductCodes)code;
        }

        public ExNode(byte code, string name)
        {
            product_code = (ProductCodes)code;
            panel_name = name;
        }

        private string GetProduct()
        {
            string result;

            switch (product_code)
            {
                case ProductCodes.MX4100: result = "MX4100"; break;
                case ProductCodes.MX4400: result = "MX4400"; break;
                case ProductCodes.MX4200: result = "MX4200"; break;
                case ProductCodes.AxCTL: result = "AxCTL"; break;
                case ProductCodes.M4400N: result = "M4400N"; break;
                case ProductCodes.M4200N: result = "M4200N"; break;
                case ProductCodes.HE4400: result = "HE4400"; break;
                case ProductCodes.HE4200: result = "HE4200"; break;
                case ProductCodes.HE4100: result = "HE4100"; break;
                case ProductCodes.EX3001: result = "EX3001"; break;
                // Any code without a case above, including unnamed values cast from a byte, yields
                // Unknown.
                default: result = "Unknown"; break;
            }

            return result;
        }
    }
}
