/*
 * Serializable output entry holding the id of a point, a style byte and an invert flag, all stored
 * as given with no checks.
 */
using System;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExOutput))]
	public class ExOutputTO
	{
		private int point_id;
		private byte style;
		private bool invert;

		public int PointId
		{
			get { return this.point_id; }
			set { this.point_id = value; }
		}

		public byte Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		public bool Invert
		{
			get { return this.invert; }
			set { this.invert = value; }
		}
	}
}
