/*
 * Serializable daylight saving rule for one configuration, keyed by ConfigId. It has an enabled
 * flag, and for both the forward and the backward change a month, an order and a day, each a byte.
 * Setters store any byte unchecked.
 */
using System;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExDaylightSaving))]
	public class ExDaylightSavingTO
	{
		private int config_id;
		private byte forward_month;
		private byte backward_month;
		/// <summary>
		/// On a new instance this is false and every byte is 0, until the caller or the
		/// deserializer sets them.
		/// </summary>
		private bool enabled;
		private byte forward_order;
		private byte forward_day;
		private byte backward_order;
		private byte backward_day;

		public int ConfigId
		{
			get { return this.config_id; }
			set { this.config_id = value; }
		}

		public byte ForwardMonth
		{
			get { return this.forward_month; }
			set { this.forward_month = value; }
		}

		public byte BackwardMonth
		{
			get { return this.backward_month; }
			set { this.backward_month = value; }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		public byte ForwardOrder
		{
			get { return this.forward_order; }
			set { this.forward_order = value; }
		}

		public byte ForwardDay
		{
			get { return this.forward_day; }
			set { this.forward_day = value; }
		}

		public byte BackwardOrder
		{
			get { return this.backward_order; }
			set { this.backward_order = value; }
		}

		public byte BackwardDay
		{
			get { return this.backward_day; }
			set { this.backward_day = value; }
		}
	}
}
