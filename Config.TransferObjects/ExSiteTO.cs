/*
 * Root of the serialized tree, written as an ExSite element: a site id, text, application info and
 * a list of nodes, each of which holds configurations and logs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	[Serializable()]
	[XmlRoot("ExSite")]
	[DomainObject(typeof(Config.Domain.ExSite))]
	public class ExSiteTO
	{
		private int site_id;
		private String text;

		private List<ExNodeTO> nodes = new List<ExNodeTO>();
		/// <summary>
		/// Creating a site runs ExApplicationInfoTO's constructor, which reads the entry assembly's
		/// title.
		/// </summary>
		private ExApplicationInfoTO app_info = new ExApplicationInfoTO();
		
		public int SiteId
		{
			get { return this.site_id; }
			set { this.site_id = value; }
		}

		public String Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		public ExApplicationInfoTO ApplicationInfo
		{
			get { return app_info; }
			set { app_info = value; }
		}

		[XmlArray("Nodes")]
		[XmlArrayItem("Node", typeof(ExNodeTO))]
		public List<ExNodeTO> Nodes
		{
			get { return this.nodes; }
			set { this.nodes = value; }
		}

		public ExSiteTO()
		{ }

		/// <summary>
		/// Keeps the caller's list itself, not a copy, so later changes to it show in Nodes;
		/// passing null leaves Nodes null.
		/// </summary>
		public ExSiteTO(string text, List<ExNodeTO> nodes)
		{
			this.text = text;
			this.nodes = nodes;
		}
	} // End of class
} // End of namespace
