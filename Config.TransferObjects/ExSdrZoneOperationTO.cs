/*
 * Serializable link between a sounder's point and a zone with one operation byte; ExSounderTO
 * keeps a list of these, which ExConfigTO.Clear empties.
 */
using System;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExSdrZoneOperation))]
	public class ExSdrZoneOperationTO
	{
		/// <summary>
		/// This link's own id, exposed under the name ExSdrZoneOperationId.
		/// </summary>
		private int zone_setting_id;
		private int point_id;
		private int zone_id;
		private byte operation;

		public int ExSdrZoneOperationId
		{
			get { return this.zone_setting_id; }
			set { this.zone_setting_id = value; }
		}

		public int PointId
		{
			get { return this.point_id; }
			set { this.point_id = value; }
		}

		public int ZoneId
		{
			get { return this.zone_id; }
			set { this.zone_id = value; }
		}

		public byte Operation
		{
			get { return this.operation; }
			set { this.operation = value; }
		}
	}
}
