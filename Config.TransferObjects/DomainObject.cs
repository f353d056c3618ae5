/*
 * Attribute that ties a class to one domain Type, stored in DomainType; a class may carry one, and
 * subclasses inherit it.
 */
using System;

namespace Config.TransferObjects
{
	[AttributeUsage(AttributeTargets.Class,
		AllowMultiple = false, Inherited = true)]
	public class DomainObject : Attribute
	{
		protected Type domain_type;

		public Type DomainType
		{
			get { return this.domain_type; }
			set { this.domain_type = value; }
		}

		public DomainObject(Type type)
		{
			this.domain_type = type;
		}
	}
}
