/*
 * Holds one retrieved log: header values that mirror ExConfig (node, timestamp, version, product
 * code, program), plus a log type and a list of entries. The list is created with the object and
 * has only a getter, so entries are added to it in place and it is never null.
 */
using System;
using System.Collections.Generic;

namespace Config.Domain
{
    public class ExLog
    {
        private int log_id;
        private int node_id;
        /// <summary>
        /// Timestamp and version start with the same fixed defaults as in ExConfig until they are
        /// overwritten.
        /// </summary>
        private DateTime timestamp = new DateTime(2000,1,1);
        private string version_retrieved_by = "1.0.0.0";
        private byte product_code;
        /// <summary>
        /// The empty-string default keeps Program non-null unless a caller sets it to null.
        /// </summary>
        private string program = ""; 
        private byte log_type;

        private List<ExLogEntry> entries = new List<ExLogEntry>();

        public int LogID
        {
            set { log_id = value; }
            get { return log_id; }
        }
        public int NodeId
        {
            set { node_id = value; }
            get { return node_id; }
        }
        public DateTime Timestamp
        {
            set { timestamp = value; }
            get { return timestamp; }
        }
        public string VersionRetrievedBy
        {
            set { version_retrieved_by = value; }
            get { return version_retrieved_by; }
        }
        public byte ProductCode
        {
            set { product_code = value; }
            get { return product_code; }
        }
        public string Program
        {
            set { program = value; }
            get { return program; }
        }
        public byte LogType
        {
            set { log_type = value; }
            get { return log_type; }
        }

        public List<ExLogEntry> Entries
        {
            get { return entries; }
        }

    }
}
