/*
 * Serializable input entry holding the id of a point and one action byte, both stored as given.
 */
using System;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExInput))]
	public class ExInputTO
	{
		private int point_id;
		private byte action;
		
		public int PointId
		{
			get { return this.point_id; }
			set { this.point_id = value; }
		}

		public byte Action
		{
			get { return this.action; }
			set { this.action = value; }
		}
	}
}
