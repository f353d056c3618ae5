using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	/// <summary>
	/// Holds one networked panel, with its saved configurations and logs.
	/// </summary>
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExNode))]
	public class ExNodeTO
	{
		public enum ProductCodes
		{
			MX4100 = 0x0A,
			MX4400 = 0x0B,
			MX4200 = 0x0C,
			AxCTL = 0x0D,
			AxANN = 0x0E,
			M4400N = 0x0F,
			M4200N = 0x10,
			HE4400 = 0x11,
			HE4200 = 0x12,
			HE4100 = 0x13,
			EX3001 = 0xC8,
			RSI = 0xD2
		}
		/// <summary>
		/// Nodes that stand for no single networked panel. The EX3001 is not networked, so its one
		/// node stands for all nodes and carries the EX3001 product code, which the file format needs.
		/// </summary>
		public enum TVirtualNodeAddresses
		{
			vnaAllNodes = ProductCodes.EX3001
		}

		/// <summary>
		/// Network node ids run from 1 to 250 inclusive. These are limits for callers; the setters
		/// do not enforce them.
		/// </summary>
		public const int MINIMUM_NETWORK_NODE_ID = 1;
		public const int MAXIMUM_NETWORK_NODE_ID = 250;

		private int node_id;
		private int site_id;
		private ushort network_id;
		private String panel_name;
		private ProductCodes product_code;

		private List<ExConfigTO> configurations = new List<ExConfigTO>();
		private List<ExLogTO> logs = new List<ExLogTO>();
		
		public int NodeId
		{
			get { return this.node_id; }
			set { this.node_id = value; }
		}

		public int SiteId
		{
			get { return this.site_id; }
			set { this.site_id = value; }
		}

		public ushort NetworkId
		{
			get { return this.network_id; }
			set { this.network_id = value; }
		}

		public String Name
		{
			get { return this.panel_name; }
			set { this.panel_name = value; }
		}

		public ProductCodes ProductCode
		{
			get { return this.product_code; }
			set { this.product_code = value; }
		}

		[XmlArray("Configurations")]
		[XmlArrayItem("Configuration", typeof(ExConfigTO))]
		public List<ExConfigTO> Configurations
		{
			get { return this.configurations; }
		}

		[XmlArray("Logs")]
		[XmlArrayItem("Log", typeof(ExLogTO))]
		public List<ExLogTO> Logs
		{
			get { return this.logs; }
		}

		public ExNodeTO()
		{ }

		/// <summary>
		/// The byte is cast without a check, so a code that is not in ProductCodes is kept as a
		/// bare numeric enum value.
		/// </summary>
		public ExNodeTO(byte code)
		{
			this.product_code = (ProductCodes)code;
		}

		public ExNodeTO(byte code, String name)
		{
			this.product_code = (ProductCodes)code;
			this.panel_name = name;
		}
	} // End of class
} // End of namespace
