/*
 * Serializable log read from one node. Its header mirrors a configuration's (node, timestamp,
 * version, product code, program) and adds a log type byte, followed by the list of entries. The
 * entry list is created with the object and has a getter only, so XmlSerializer adds items to it
 * instead of replacing it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExLog))]
	public class ExLogTO
	{
		private int log_id;
		private int node_id;
		/// <summary>
		/// The timestamp starts at 1 Jan 2000, the version at a fixed string and the program at an
		/// empty string, so none of them is null on a new log.
		/// </summary>
		private DateTime timestamp = new DateTime(2000, 1, 1);
		private String version_retrieved_by = "1.0.0.0";
		private byte product_code;
		private String program = "";
		private byte log_type;

		private List<ExLogEntryTO> entries = new List<ExLogEntryTO>();
		
		public int LogID
		{
			get { return this.log_id; }
			set { this.log_id = value; }
		}

		public int NodeId
		{
			get { return this.node_id; }
			set { this.node_id = value; }
		}

		public DateTime Timestamp
		{
			get { return this.timestamp; }
			set { this.timestamp = value; }
		}

		public String VersionRetrievedBy
		{
			get { return this.version_retrieved_by; }
			set { this.version_retrieved_by = value; }
		}

		public byte ProductCode
		{
			get { return this.product_code; }
			set { this.product_code = value; }
		}

		public String Program
		{
			get { return this.program; }
			set { this.program = value; }
		}

		public byte LogType
		{
			get { return this.log_type; }
			set { this.log_type = value; }
		}

		[XmlArray("Entries")]
		[XmlArrayItem("Entry", typeof(ExLogEntryTO))]
		public List<ExLogEntryTO> Entries
		{
			get { return this.entries; }
		}
	}
}
