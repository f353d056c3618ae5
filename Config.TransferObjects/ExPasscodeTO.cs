/*
 * Serializable passcode for one configuration: its own id, the config id, the code as an int and a
 * level byte.
 */
using System;

namespace Config.TransferObjects
{
	[Serializable()]
	[DomainObject(typeof(Config.Domain.ExPasscode))]
	public class ExPasscodeTO
	{
		private int id;
		private int config_id;
		/// <summary>
		/// The code is a plain int, so leading zeros are lost: 0123 is held as 123.
		/// </summary>
		private int code;
		private byte level;
		
		public int PasscodeId
		{
			get { return this.id; }
			set { this.id = value; }
		}

		public int ConfigId
		{
			get { return this.config_id; }
			set { this.config_id = value; }
		}

		public int Passcode
		{
			get { return this.code; }
			set { this.code = value; }
		}

		public byte Level
		{
			get { return this.level; }
			set { this.level = value; }
		}
	}
}
