/*
 * Serializable point in one configuration: ids, an index, node, address and sub-address bytes, and
 * a description. The second constructor fills the location and description in one call.
 */
using System;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExPoint))]
	public class ExPointTO
	{
		private int id;
		private int config_id;
		private ushort point_index;
		private byte node;
		private byte address;
		private byte sub_address;
		private string description;
		
		public int PointId
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public int ConfigId
		{
			get { return this.config_id; }
			set { this.config_id = value; }
		}

		public ushort PointIndex
		{
			get { return this.point_index; }
			set { this.point_index = value; }
		}

		public byte Node
		{
			get { return this.node; }
			set { this.node = value; }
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

		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create instances while
		/// reading.
		/// </summary>
		public ExPointTO()
		{ }

		/// <summary>
		/// Sets the index, location and description only; PointId and ConfigId keep their default
		/// of 0 until assigned.
		/// </summary>
		public ExPointTO(ushort point_index, byte node, ushort zone, byte address,
			byte sub_address, string description)
		{
			this.point_index = point_index;
			this.node = node;
			this.address = address;
			this.sub_address = sub_address;
			this.description = description;
		}
	} // End of class
} // End of namespace
