/*
 * Carries one configuration's panel-wide settings as a serializable object, and its DomainObject
 * attribute ties it to Config.Domain.ExGeneralSettings. Each property is a plain get/set over one
 * private field, with no range checks, so any byte, uint or string a caller assigns is kept as
 * given. Fields start at their type defaults except the service phone, the service date and the
 * two pulse 1 durations.
 */
using System;

namespace Config.TransferObjects
{
	/// <summary>
	/// Holds panel-wide settings for one configuration.
	/// </summary>
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExGeneralSettings))]
	public class ExGeneralSettingsTO
	{
		/// <summary>
		/// Identifies the configuration these settings belong to; nothing here checks that it has
		/// been set.
		/// </summary>
		private int config_id;
		/// <summary>
		/// Unsigned, so the timeout can never be negative, and any uint value is accepted.
		/// </summary>
		private uint level2_timeout;
		/// <summary>
		/// Starts empty rather than null, so a fresh object returns an empty string from ServiceNo
		/// until a caller sets it.
		/// </summary>
		private String service_phone = "";
		/// <summary>
		/// Like the other dates, the default is 1 Jan 2000, so the value is never
		/// DateTime.MinValue.
		/// </summary>
		private DateTime service_due = new DateTime(2000, 1, 1);
		private bool mute_at_level_1;
		private bool earth_flt_inhibited;
		private bool log_normals;
		private bool seperate_gas_reset;
		private bool pressure_norm_closed;
		/// <summary>
		/// Pulse 1 on and off durations default to 255, while every other duration defaults to 0.
		/// </summary>
		private byte pulse1_on_duration = Config.Domain.ExGeneralSettings.InvalidPulseDuration;
		private byte pulse1_off_duration = Config.Domain.ExGeneralSettings.InvalidPulseDuration;
		private byte pulse2_on_duration;
		private byte pulse2_off_duration;
		private byte hold_on_duration;
		private byte hold_off_duration;
		/// <summary>
		/// Both bytes are stored exactly as given; any meaning of their values is left to the code
		/// that reads them.
		/// </summary>
		private byte configuration_format_version;
		private byte configuration_defaults_used;
		
		public int ConfigId
		{
			get { return this.config_id; }
			set { this.config_id = value; }
		}

		public uint L2Timeout
		{
			get { return this.level2_timeout; }
			set { this.level2_timeout = value; }
		}

		/// <summary>
		/// The setter accepts null, so the empty-string default does not guarantee a non-null
		/// ServiceNo later.
		/// </summary>
		public String ServiceNo
		{
			get { return this.service_phone; }
			set { this.service_phone = value; }
		}

		public DateTime ServiceDue
		{
			get { return this.service_due; }
			set { this.service_due = value; }
		}

		public bool Level1Mute
		{
			get { return this.mute_at_level_1; }
			set { this.mute_at_level_1 = value; }
		}

		public bool InhibitEarthFault
		{
			get { return this.earth_flt_inhibited; }
			set { this.earth_flt_inhibited = value; }
		}

		public bool LogNormals
		{
			get { return this.log_normals; }
			set { this.log_normals = value; }
		}

		public bool SeperateGasReset
		{
			get { return this.seperate_gas_reset; }
			set { this.seperate_gas_reset = value; }
		}

		public bool PressureNormallyClosed
		{
			get { return this.pressure_norm_closed; }
			set { this.pressure_norm_closed = value; }
		}

		public byte Pulse1OnDuration
		{
			get { return this.pulse1_on_duration; }
			set { this.pulse1_on_duration = value; }
		}

		public byte Pulse1OffDuration
		{
			get { return this.pulse1_off_duration; }
			set { this.pulse1_off_duration = value; }
		}

		/// <summary>
		/// Backs the second pulse pair, even though the property name has no "2".
		/// </summary>
		public byte PulseOnDuration
		{
			get { return this.pulse2_on_duration; }
			set { this.pulse2_on_duration = value; }
		}

		/// <summary>
		/// Pairs with PulseOnDuration and reads pulse2_off_duration, not a pulse 1 field.
		/// </summary>
		public byte PulseOffDuration
		{
			get { return this.pulse2_off_duration; }
			set { this.pulse2_off_duration = value; }
		}

		public byte HoldOnDuration
		{
			get { return this.hold_on_duration; }
			set { this.hold_on_duration = value; }
		}

		public byte HoldOffDuration
		{
			get { return this.hold_off_duration; }
			set { this.hold_off_duration = value; }
		}

		public byte ConfigurationFormatVersion
		{
			get { return this.configuration_format_version; }
			set { this.configuration_format_version = value; }
		}

		public byte ConfigurationDefaultsUsed
		{
			get { return this.configuration_defaults_used; }
			set { this.configuration_defaults_used = value; }
		}
	} // End of class
} // End of namespace
