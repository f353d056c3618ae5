/*
 * Serializable sounder settings for one point: stage, countdown and alarm bytes, three flags, and
 * a list of zone operations that link the sounder to zones. The list is created with the sounder
 * and has a getter only, so deserialization adds to it. ExConfigTO.Clear empties this list before
 * it drops the sounder.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExSounder))]
	public class ExSounderTO
	{
		private int point_id;
		private byte stage1;
		private byte countdown;
		private byte stage2;
		private byte sound_alarm;
		private bool pulse_on_hold;
		private bool may_silence;
		private bool sound_on_test;

		/// <summary>
		/// Never null on a new sounder, and the property exposes this same instance; XmlSerializer
		/// fills it through Add.
		/// </summary>
		private List<ExSdrZoneOperationTO> zone_operation = new List<ExSdrZoneOperationTO>();
		
		public int PointId
		{
			get { return this.point_id; }
			set { this.point_id = value; }
		}

		public byte Stage1
		{
			get { return this.stage1; }
			set { this.stage1 = value; }
		}

		public byte Countdown
		{
			get { return this.countdown; }
			set { this.countdown = value; }
		}

		public byte Stage2
		{
			get { return this.stage2; }
			set { this.stage2 = value; }
		}

		public byte SoundAlarm
		{
			get { return this.sound_alarm; }
			set { this.sound_alarm = value; }
		}

		public bool PulseOnHold
		{
			get { return this.pulse_on_hold; }
			set { this.pulse_on_hold = value; }
		}

		public bool MaySilence
		{
			get { return this.may_silence; }
			set { this.may_silence = value; }
		}

		public bool SoundOnTest
		{
			get { return this.sound_on_test; }
			set { this.sound_on_test = value; }
		}

		/// <summary>
		/// Each item is written as a SdrZoneOperation element inside one SdrZoneOperations element.
		/// </summary>
		[XmlArray("SdrZoneOperations")]
		[XmlArrayItem("SdrZoneOperation", typeof(ExSdrZoneOperationTO))]
		public List<ExSdrZoneOperationTO> ZoneOperation
		{
			get { return this.zone_operation; }
		}
	}
}
