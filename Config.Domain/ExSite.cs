/*
 * Represents a named site holding a list of nodes; the list is created with the object and
 * returned as the same instance on every read.
 */
using System.Collections.Generic;

namespace Config.Domain
{
    public class ExSite
    {
        private int site_id;
        private string site_name;

        private List<ExNode> nodes = new List<ExNode>();

        public int SiteId { get { return site_id; } set { site_id = value; } }
        public string Name { get { return site_name; } set { site_name = value; } }

        public ExSite()
        {
            site_name = "";
            // Both constructors start the id at -1 rather than the int default of 0.
            site_id = -1;
        }

        public ExSite(string name)
        {
            site_name = name;
            site_id = -1;
        }

        public List<ExNode> Nodes
        {
            get
            {
                return nodes;
            }
        }
    }
}
