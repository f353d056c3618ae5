/*
 * Serializable zone in one configuration: ids, a zone number, text, mode and delay values as
 * ushort, and four flags. Two constants give the zone number range, but the Number setter stores
 * any ushort.
 */
using System;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExZone))]
	public class ExZoneTO
	{
		/// <summary>
		/// The range is 1 to 3 inclusive, so a loop from the minimum to the maximum visits zones 1,
		/// 2 and 3.
		/// </summary>
		public const int MINIMUM_ZONE_NUMBER = 1;
		public const int MAXIMUM_ZONE_NUMBER = 3;

		private int zone_id;
		private int config_id;
		private ushort zone_number;
		private String zone_text;
		private ushort det_mode;
		private ushort mcp_mode;
		private ushort det_snd_delay;
		private ushort mcp_snd_delay;
		private ushort verify_time;
		private bool is_barrier;
		private bool mcp_support;
		private bool short_as_alarm;
		private bool non_latch_alarm;

		public int ZoneId
		{
			get { return this.zone_id; }
			set { this.zone_id = value; }
		}

		public int ConfigId
		{
			get { return this.config_id; }
			set { this.config_id = value; }
		}

		public ushort Number
		{
			get { return this.zone_number; }
			set { this.zone_number = value; }
		}

		public String Text
		{
			get { return this.zone_text; }
			set { this.zone_text = value; }
		}

		public ushort DetectorMode
		{
			get { return this.det_mode; }
			set { this.det_mode = value; }
		}

		public ushort MCPMode
		{
			get { return this.mcp_mode; }
			set { this.mcp_mode = value; }
		}

		public ushort DetectorToSdrDelay
		{
			get { return this.det_snd_delay; }
			set { this.det_snd_delay = value; }
		}

		public ushort MCPToSdrDelay
		{
			get { return this.mcp_snd_delay; }
			set { this.mcp_snd_delay = value; }
		}

		public ushort VerifyTime
		{
			get { return this.verify_time; }
			set { this.verify_time = value; }
		}

		/// <summary>
		/// The property name differs from its backing field; XML uses the property name ISZone.
		/// </summary>
		public bool ISZone
		{
			get { return this.is_barrier; }
			set { this.is_barrier = value; }
		}

		/// <summary>
		/// Backed by mcp_support; the XML element is named after the property, Discriminate.
		/// </summary>
		public bool Discriminate
		{
			get { return this.mcp_support; }
			set { this.mcp_support = value; }
		}

		public bool ShortAsAlarm
		{
			get { return this.short_as_alarm; }
			set { this.short_as_alarm = value; }
		}

		public bool NonLatchAlarm
		{
			get { return this.non_latch_alarm; }
			set { this.non_latch_alarm = value; }
		}
	} // End of class
} // End of namespace
