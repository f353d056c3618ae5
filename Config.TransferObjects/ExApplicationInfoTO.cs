/*
 * A serializable record of the application name and two version strings. On construction the name
 * comes from the entry assembly's title and both versions get the same fixed default.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExApplicationInfo))]
	public class ExApplicationInfoTO
	{
		private String name;
		private String version_created_in;
		private String version_saved_by;

		public String Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public String VersionCreatedIn
		{
			get { return this.version_created_in; }
			set { this.version_created_in = value; }
		}

		public String VersionSavedBy
		{
			get { return this.version_saved_by; }
			set { this.version_saved_by = value; }
		}

		public ExApplicationInfoTO()
		{
			// When the entry assembly has no title attribute, the array is empty and name stays
			// null.
			Object[] attributes =
				Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

			if (attributes.Length > 0)
			{
				AssemblyTitleAttribute title = (AssemblyTitleAttribute)attributes[0];
				this.name = title.Title;
			}

			// Both versions start equal; if a deserializer then sets the properties, its values
			// replace these defaults.
			this.version_created_in = "1.0.0.0";
			this.version_saved_by = this.version_created_in;
		}
	}
}
