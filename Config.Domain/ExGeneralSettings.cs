/*
 * Keeps the general settings of one configuration as independent settable fields: a timeout, a
 * service number and due date, several boolean options that start false, six pulse and hold
 * durations, and two format bytes. No setter validates a value or relates it to another, so
 * keeping the fields consistent is left to callers.
 */
using System;

namespace Config.Domain
{
    public class ExGeneralSettings
    {
        /// <summary>
        /// Default for both pulse1 durations, while the pulse2 and hold durations start at zero. A
        /// value still equal to this constant has not been changed since construction, unless a
        /// caller stored it explicitly.
        /// </summary>
        public const byte InvalidPulseDuration = 255;

        private int config_id;
        /// <summary>
        /// Unsigned 32-bit, so a negative timeout cannot be stored; this class does not fix the
        /// unit.
        /// </summary>
        private UInt32 level2_timeout;
        /// <summary>
        /// Starts null, unlike the empty-string Program defaults in ExConfig and ExLog, so readers
        /// of ServiceNo must handle null.
        /// </summary>
        private string service_phone;
        /// <summary>
        /// Starts at a fixed date rather than DateTime.MinValue.
        /// </summary>
        private DateTime service_due = new DateTime(2000, 1, 1);
        private bool mute_at_level_1 = false;
        private bool earth_flt_inhibited = false;
        private bool log_normals = false;
        private bool seperate_gas_reset = false;
        private bool pressure_norm_closed = false;
        private byte pulse1_on_duration = InvalidPulseDuration;
        private byte pulse1_off_duration = InvalidPulseDuration;
        private byte pulse2_on_duration = 0;
        private byte pulse2_off_duration = 0;
        private byte hold_on_duration = 0;
        private byte hold_off_duration = 0;
        private byte configuration_format_version = 0;
        private byte configuration_defaults_used = 0;

        public int ConfigId
        {
            set { config_id = value; }
            get { return config_id; }
        }
        public UInt32 L2Timeout
        {
            set { level2_timeout = value; }
            get { return level2_timeout; }
        }
        public string ServiceNo
        {
            set { service_phone = value; }
            get { return service_phone; }
        }
        public DateTime ServiceDue
        {
            set { service_due = value; }
            get { return service_due; }
        }
        public bool Level1Mute
        {
            set { mute_at_level_1 = value; }
            get { return mute_at_level_1; }
        }
        public bool InhibitEarthFault
        {
            set { earth_flt_inhibited = value; }
            get { return earth_flt_inhibited; }
        }
        public bool LogNormals
        {
            set { log_normals = value; }
            get { return log_normals; }
        }
        public bool SeperateGasReset
        {
            set { seperate_gas_reset = value; }
            get { return seperate_gas_reset; }
        }
        public bool PressureNormallyClosed
        {
            set { pressure_norm_closed = value; }
            get { return pressure_norm_closed; }
        }

        public byte Pulse1OnDuration
        {
            set { pulse1_on_duration = value; }
            get { return pulse1_on_duration; }
        }
        public byte Pulse1OffDuration
        {
            set { pulse1_off_duration = value; }
            get { return pulse1_off_duration; }
        }
        /// <summary>
        /// PulseOnDuration and PulseOffDuration read and write the pulse2 fields, pairing with the
        /// explicitly numbered Pulse1 properties above.
        /// </summary>
        public byte PulseOnDuration
        {
            set { pulse2_on_duration = value; }
            get { return pulse2_on_duration; }
        }
        public byte PulseOffDuration
        {
            set { pulse2_off_duration = value; }
            get { return pulse2_off_duration; }
        }
        public byte HoldOnDuration
        {
            set { hold_on_duration = value; }
            get { return hold_on_duration; }
        }
        public byte HoldOffDuration
        {
            set { hold_off_duration = value; }
            get { return hold_off_duration; }
        }
        /// <summary>
        /// Both format bytes start at zero and are stored unchanged; nothing here interprets them.
        /// </summary>
        public byte ConfigurationFormatVersion
        {
            set { configuration_format_version = value; }
            get { return configuration_format_version; }
        }
        public byte ConfigurationDefaultsUsed
        {
            set { configuration_defaults_used = value; }
            get { return configuration_defaults_used; }
        }
    }
}
