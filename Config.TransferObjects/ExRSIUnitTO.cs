/*
 * Serializable RSI unit entry holding the id of its point and three flags, Active, Buzz and
 * TickMute; all are false on a new object and stored as given.
 */
using System;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExRSIUnit))]
	public class ExRSIUnitTO
	{
		private int point_id;
		private bool active;
		private bool buzz;
		private bool tick_mute;
		
		public int PointId
		{
			get { return this.point_id; }
			set { this.point_id = value; }
		}

		public bool Active
		{
			get { return this.active; }
			set { this.active = value; }
		}

		public bool Buzz
		{
			get { return this.buzz; }
			set { this.buzz = value; }
		}

		public bool TickMute
		{
			get { return this.tick_mute; }
			set { this.tick_mute = value; }
		}
	}
}
