/*
 * Requests the sounder configuration and decodes a fixed-layout reply into one SounderConfig per
 * TSounder member. Each sounder takes eight consecutive bytes, so the three sounders need 24
 * bytes. The zone count comes from EXZoneConfig.TZone, so adding a zone there changes both the
 * array size and the reply layout this parser expects.
 */
using System.IO;
using Communications;
using LanneNia.Message;

namespace LanneNia.Message
{
    public class EXSounderConfig
    {
        #region - CONSTANTS -
        public const byte MESSAGE_ID = 0x2A;
        public const byte SUB_CMD = 0x83;
        public const byte RESPONSE_ID = 0x2B;
	    #endregion

	    #region - STRUCTURES -
		public enum TSounder
		{
			en_SOUNDER1,
			en_SOUNDER2,
			en_SOUNDER3,
			MAX_SOUNDERS
		}

		/// <summary>
		/// These values are enumerated.
		/// An element of this type is declared for each system sounder and can
		/// take on the following values.
		/// </summary>
		public class SounderConfig
		{
			public enum TSysOutputStates
			{
				opstate_OFF,
				opstate_GEN_PULSE,
				opstate_ON,
				opstate_HOLD_PULSE,
				opstate_PULSE1,
				MAX_OUTPUT_STATES
			}
            public TSysOutputStates Stage1;
            public TSysOutputStates Countdown;
            public TSysOutputStates Stage2;
            public TSysOutputStates SoundAlarm;

            /// <summary>
            /// Sized from EXZoneConfig.TZone.MAX_ZONES (3) and indexed by zone number, with one
            /// output state per zone.
            /// </summary>
            public TSysOutputStates[] ZoneOperation = new TSysOutputStates[(int)EXZoneConfig.TZone.MAX_ZONES];
 
            public bool PulseOnHold;
            public bool MaySilence;
            public bool SoundOnTest;
		}

        public class TSounderConfig
        {
            internal SounderConfig[] sounder_config;

            public TSounderConfig()
            {
                // Every slot is filled here, so Receive and the indexer can use any entry without
                // a null check.
                sounder_config = new SounderConfig[(int)TSounder.MAX_SOUNDERS];

                for (int i = 0; i < sounder_config.Length; ++i)
                {
                    sounder_config[i] = new SounderConfig();
                }
            }

            public SounderConfig this[TSounder sounder]
            {
                get { return sounder_config[(int)sounder]; }
            }
        }

        #endregion

        #region - FIELDS -
        private TSounderConfig sounder = new TSounderConfig();
        public TSounderConfig Sounder
        {
            get { return sounder; }
        }
        #endregion

        #region - METHODS -

        #region - PUBLIC METHODS -
        public static void PrepareToSend(ref AdvancedPcMessage message)
        {
            message.Id = MESSAGE_ID;
            message.ToAddress = 0x01;
            message.SubCommand = SUB_CMD;
        }

        public void Receive(MemoryStream ms_data)
        {
            byte[] msg_buffer = ms_data.ToArray();
            ushort index = 0;

            for (int i = 0; i < (int)TSounder.MAX_SOUNDERS; ++i)
            {
                // SounderConfig is a class, so the indexer returns the stored object and the
                // assignments below update it in place.
                SounderConfig snd = sounder[(TSounder)i];

                for (int j = 0; j < (int)EXZoneConfig.TZone.MAX_ZONES; ++j)
                {
                    // Casting a byte to the enum does not reject values above MAX_OUTPUT_STATES;
                    // it keeps them as undefined members.
                    snd.ZoneOperation[j] = (SounderConfig.TSysOutputStates)msg_buffer[index++];
                }

                snd.Stage1 = (SounderConfig.TSysOutputStates)msg_buffer[index++];
                snd.Countdown = (SounderConfig.TSysOutputStates)msg_buffer[index++];
                snd.Stage2 = (SounderConfig.TSysOutputStates)msg_buffer[index++];
                snd.SoundAlarm = (SounderConfig.TSysOutputStates)msg_buffer[index++];

                // The eighth byte of each block is a set of flags: bit 0 is pulse on hold, bit 1
                // may silence and bit 2 sound on test; e.g. 0x05 sets the first and the third.
                snd.PulseOnHold = ((msg_buffer[index] & 0x01) != 0);
                snd.MaySilence = ((msg_buffer[index] & 0x02) != 0);
                snd.SoundOnTest = ((msg_buffer[index] & 0x04) != 0);
                index++;
            }
        }

        public EXSounderConfig()
        {
        }

        public EXSounderConfig(MemoryStream data)
        {
            Receive(data);
        }
        #endregion

        #region - PRIVATE METHODS -

        #endregion

        #endregion
    }
}
