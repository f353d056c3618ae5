/*
 * Serializable extinguishing settings for one configuration: delays, durations and levels as
 * 16-bit numbers, a hold mode byte and five flags. Two values are stored unsigned but exposed as
 * signed, so their property types differ from their field types.
 */
using System;

namespace Config.TransferObjects
{
	
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExExtinguishing))]
	public class ExExtinguishingTO
	{
		private int config_id;
		private short activation_delay_auto;
		private short activation_delay_man;
		private short release_duration;
		private short time_before_reset;
		/// <summary>
		/// These two fields are ushort while their properties are short; the casts convert both
		/// ways with no range check.
		/// </summary>
		private ushort extraction_time;
		private ushort metron_sc_level;
		private byte hold_mode;
		private bool actuator_learnt;
		private bool metron_actuator;
		private bool reset_in_delay;
		private bool flow_detect;
		private bool man_extract_prmpt;
		
		public int ConfigId
		{
			get { return this.config_id; }
			set { this.config_id = value; }
		}

		public short ActAutoDelay
		{
			get { return this.activation_delay_auto; }
			set { this.activation_delay_auto = value; }
		}

		public short ActManualDelay
		{
			get { return this.activation_delay_man; }
			set { this.activation_delay_man = value; }
		}

		public short ReleaseDuration
		{
			get { return this.release_duration; }
			set { this.release_duration = value; }
		}

		public short TimeBeforeReset
		{
			get { return this.time_before_reset; }
			set { this.time_before_reset = value; }
		}

		public short ExtractionTime
		{
			// Stored values above 32767 read back negative; for example, a stored 40000 returns
			// -25536.
			get { return (short)this.extraction_time; }
			// A negative value is stored as its unsigned bit pattern, so -1 becomes 65535 and
			// reads back as -1.
			set { this.extraction_time = (ushort)value; }
		}

		public short MetronSCLevel
		{
			get { return (short)this.metron_sc_level; }
			// The same two-way cast as ExtractionTime, so any 16-bit pattern survives a set
			// followed by a get.
			set { this.metron_sc_level = (ushort)value; }
		}

		public byte HoldMode
		{
			get { return this.hold_mode; }
			set { this.hold_mode = value; }
		}

		public bool ActuatorLearnt
		{
			get { return this.actuator_learnt; }
			set { this.actuator_learnt = value; }
		}

		public bool MetronActuator
		{
			get { return this.metron_actuator; }
			set { this.metron_actuator = value; }
		}

		public bool ResetInDelay
		{
			get { return this.reset_in_delay; }
			set { this.reset_in_delay = value; }
		}

		public bool FlowDetect
		{
			get { return this.flow_detect; }
			set { this.flow_detect = value; }
		}

		public bool ManualExtractPrompt
		{
			get { return this.man_extract_prmpt; }
			set { this.man_extract_prmpt = value; }
		}
	}
}
