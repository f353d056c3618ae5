/*
 * Aggregates one configuration: header values with setters, plus child settings objects and lists
 * that are created with the instance and exposed through getters only, so callers add and remove
 * items in the returned lists instead of replacing them. Nothing here links the parts. ConfigId is
 * not copied into the child objects that carry their own ConfigId, and nothing checks that input,
 * output or RSI unit entries match an item in Points through their PointId.
 */
using System;
using System.Collections.Generic;

namespace Config.Domain
{
    public class ExConfig
    {
        private int config_id;
        private int node_id;
        /// <summary>
        /// Starts as a fixed version string until a caller overwrites it; ExLog uses the same
        /// default.
        /// </summary>
        private string version_retrieved_by = "1.0.0.0";
        /// <summary>
        /// Starts at a fixed date rather than DateTime.MinValue, so code that checks for an unset
        /// timestamp must compare against this value.
        /// </summary>
        private DateTime timestamp = new DateTime(2000, 1, 1);
        private byte product_code;
        private string program = "";
        /// <summary>
        /// The setter stores any value unchanged; nothing in this class computes the checksum or
        /// checks it against the other fields.
        /// </summary>
        private UInt16 config_checksum = 0;

        private ExGeneralSettings general_settings = new ExGeneralSettings();
	    private ExDaylightSaving daylight_saving = new ExDaylightSaving();
        private List<ExPasscode> passcodes = new List<ExPasscode>();
	    private ExExtinguishing	extinguishing = new ExExtinguishing();
	    private List<ExPoint> points = new List<ExPoint>();
        private List<ExInput> inputs = new List<ExInput>();
	    private List<ExOutput> outputs = new List<ExOutput>();
        private List<ExRSIUnit> rsi_units = new List<ExRSIUnit>();

        private List<ExSounder> sounders = new List<ExSounder>();
        private List<ExZone> zones = new List<ExZone>();

        public int ConfigId
        {
            set { config_id = value; }
            get { return config_id; }
        }
        public int NodeId
        {
            set { node_id = value;}
            get { return node_id; }
        }
        public DateTime Timestamp
        {
            set { timestamp = value; }
            get { return timestamp; }
        }
        public string VersionRetrievedBy
        {
            set { version_retrieved_by = value; }
            get { return version_retrieved_by;}
        }
        public byte ProductCode
        {
            set { product_code = value; }
            get { return product_code; }
        }
        public string Program
        {
            set { program = value; }
            get { return program; }
        }
        public UInt16 ConfigChecksum
        {
            set { config_checksum = value; }
            get { return config_checksum; }
        }
        
        
        public ExGeneralSettings GeneralSettings{ get {return general_settings;}}
        public ExDaylightSaving DaylightSaving { get { return daylight_saving; } }
        public List<ExPasscode> Passcodes { get { return passcodes; } }
        public ExExtinguishing Extinguishing { get { return extinguishing; } }
        public List<ExPoint> Points { get { return points; } }
        public List<ExInput> Inputs { get { return inputs; } }
        public List<ExOutput> Outputs { get { return outputs; }}
        public List<ExRSIUnit> RSIUnits { get { return rsi_units; } }
        public List<ExSounder> Sounders { get { return sounders; } }
        public List<ExZone> Zones { get { return zones; } }
    }
}
