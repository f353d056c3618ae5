/*
 * Serializable record of one log entry: ids, address parts, zone, state, measurement, analogue
 * value and a timestamp. Date and Time are read-only text views of the timestamp. Origin, Circuit
 * and Condition are marked NonSerialized, which affects only formatter-based serialization;
 * XmlSerializer still writes their public properties.
 */
using System;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExLogEntry))]
	public class ExLogEntryTO
	{
		private int entry_id;
		private int log_id;
		private byte net_address;
		/// <summary>
		/// The timestamp starts at 1 Jan 2000 instead of DateTime.MinValue.
		/// </summary>
		private DateTime timestamp = new DateTime(2000, 1, 1);
		private ushort entry_no;
		private byte circuit_no;
		private byte address;
		private byte sub_address;
		private ushort zone;
		private byte state;
		private byte measurement;
		private ushort analogue_value;
		/// <summary>
		/// After a formatter-based round trip these three strings come back null.
		/// </summary>
		[NonSerialized()]
		private String origin;
		[NonSerialized()]
		private String circuit;
		[NonSerialized()]
		private String condition;
		
		public int EntryId
		{
			get { return this.entry_id; }
			set { this.entry_id = value; }
		}

		public int LogId
		{
			get { return this.log_id; }
			set { this.log_id = value; }
		}

		public byte NetAddress
		{
			get { return this.net_address; }
			set { this.net_address = value; }
		}

		public ushort EntryNo
		{
			get { return this.entry_no; }
			set { this.entry_no = value; }
		}

		public byte CircuitNo
		{
			get { return this.circuit_no; }
			set { this.circuit_no = value; }
		}

		public byte Address
		{
			get { return this.address; }
			set { this.address = value; }
		}

		public byte SubAddress
		{
			get { return this.sub_address; }
			set { this.sub_address = value; }
		}

		public ushort Zone
		{
			get { return this.zone; }
			set { this.zone = value; }
		}

		public byte State
		{
			get { return this.state; }
			set { this.state = value; }
		}

		public byte Measurement
		{
			get { return this.measurement; }
			set { this.measurement = value; }
		}

		public ushort AV
		{
			get { return this.analogue_value; }
			set { this.analogue_value = value; }
		}

		public DateTime Timestamp
		{
			get { return this.timestamp; }
			set { this.timestamp = value; }
		}

		public String Date
		{
			// Uses the current culture's short date pattern, so the same entry can print as
			// different text on different machines.
			get { return this.timestamp.Date.ToShortDateString(); }
		}

		public String Time
		{
			// TimeOfDay is a TimeSpan, so 14:05:09 prints as "14:05:09", and any fractional second
			// adds a seven-digit fraction.
			get { return this.timestamp.TimeOfDay.ToString(); }
		}

		public String Origin
		{
			get { return this.origin; }
			set { this.origin = value; }
		}

		public String Circuit
		{
			get { return this.circuit; }
			set { this.circuit = value; }
		}

		public String Condition
		{
			get { return this.condition; }
			set { this.condition = value; }
		}
	}
}
